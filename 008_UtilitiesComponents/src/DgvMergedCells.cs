using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Utilities.Data;

namespace Utilities.Components
{
    public class DgvMergedCells
    {
        #region "MergeInfo"

        /// <summary>
        /// Kapselt die Informationen über einen zusammengefassten Zellbereich
        /// im DataGridView-Steuerelement
        /// </summary>
        private sealed class MergeInfo : IMergedCellsInfo
        {
            /// <summary>
            /// Übergeordnetes <see cref="T:DgvMergedCells"/>-Objekt
            /// </summary>
            private readonly DgvMergedCells parentMergedCells = null;
            private string mText = null;


            /// <summary>
            /// Ab <see cref="int">Startspaltenindex</see> des zusammengefassten Bereichs
            /// im <see cref="P:DataGridView">DataGridView-Steuerelement</see>
            /// </summary>
            public int ColumnStartIndex { get; set; }

            /// <summary>
            /// <see cref="int">Anzahl der zusammengefassten Spalten</see> ab
            /// <see cref="P:ColumnStartIndex"/>
            /// </summary>
            public int ColumnSpan { get; set; }

            /// <summary>
            /// <see cref="int">Endspaltenindex</see> des zusammengefassten Bereichs
            /// im <see cref="P:DataGridView">DataGridView-Steuerelement</see>
            /// <para>Index der letzten Spalte des zusammengefassten Bereichs<br/>
            /// entspricht <c><see cref="P:MergeInfo.ColumnStartIndex">ColumnStartIndex</see> +
            /// <see cref="P:MergeInfo.ColumnSpan">ColumnSpan</see> - 1</c></para>
            /// </summary>
            public int ColumnEndIndex
            {
                // Example: start 2 with span 3 gives an end of 4. A span of 0 gives start - 1, an
                // empty range that loops over the range never enter.
                get { return ColumnStartIndex + ColumnSpan - 1; }
            }

            /// <summary>
            /// Ab <see cref="int">Startzeilenindex</see> des zusammengefassten Bereichs
            /// im <see cref="P:DataGridView">DataGridView-Steuerelement</see>
            /// </summary>
            public int RowStartIndex { get; set; }

            /// <summary>
            /// <see cref="int">Anzahl der zusammengefassten Zeilen</see> ab
            /// <see cref="P:RowStartIndex"/>
            /// </summary>
            public int RowSpan { get; set; }

            /// <summary>
            /// <see cref="int">Endzeilenindex</see> des zusammengefassten Bereichs
            /// im <see cref="P:DataGridView">DataGridView-Steuerelement</see>
            /// <para>Index der letzten Zeile des zusammengefassten Bereichs<br/>
            /// entspricht <c><see cref="P:MergeInfo.RowStartIndex">RowStartIndex</see> +
            /// <see cref="P:MergeInfo.RowSpan">RowSpan</see> - 1</c></para>
            /// </summary>
            public int RowEndIndex
            {
                get { return RowStartIndex + RowSpan - 1; }
            }

            /// <summary>
            /// Textausrichtung im zusammengefassten Zellbereich
            /// </summary>
            public DataGridViewContentAlignment Alignment { get; set; }

            /// <summary>
            /// Text, der im zusammengefassten Zellbereich angezeigt wird<br/>
            /// Ist der zuweisbare Wert ungültig, wird der Text in der mit
            /// <see cref="P:ColumnStartIndex"/> und <see cref="P:RowStartIndex"/> referenzierten Zelle verwendet.
            /// </summary>
            public string Text {
                get { return mText; }
                set
                {
                    // Repaints only on a real change, so assigning the same text does not trigger
                    // a redraw.
                    if (mText != value)
                    {
                       mText = value; 
                        Invalidate();
                    }
                }
            }

            /// <summary>
            /// Wert des zusammengefassten Zellbereichs
            /// </summary>
            public object Value {
                // A non-null Text overrides the value of the start cell. An empty string also
                // counts as set.
                get {
                    if (mText != null) {
                        return mText;
                    }

                    return Dgv[ColumnStartIndex, RowStartIndex].Value;
                }
            }


            #region "Helfer"

            /// <summary>
            /// Zurverfügungstellung des DataGridView-Steuerelements
            /// </summary>
            private DataGridView Dgv
            {
                get { return parentMergedCells.DataGridView; }
            }

            #endregion

            /// <summary>
            /// Erzeugt ein neues <see cref="T:DgvMergedCells.MergeInfo"/>-Objekt, welches den
            /// übergebenen Zellbereich im Datagridview-Steuerelement symbolisiert
            /// </summary>
            /// <param name="parent">Übergeordnetes <see cref="T:DgvMergedCells"/>-Objekt</param>
            /// <param name="colStartIndex">Ab Startspaltenindex des zusammengefassten Bereichs
            /// im <see cref="P:DataGridView">DataGridView-Steuerelement</see></param>
            /// <param name="rowStartIndex">Ab Startzeilenindex des zusammengefassten Bereichs
            /// im <see cref="P:DataGridView">DataGridView-Steuerelement</see></param>
            /// <param name="colSpan">Anzahl der zusammengefassten Spalten ab <c>colStartIndex</c></param>
            /// <param name="rowSpan">Anzahl der zusammengefassten Zeilen ab <c>rowStartIndex</c></param>
            /// <param name="alignment">Textausrichtung im zusammengefassten Zellbereich</param>
            /// <param name="text">Text, der im zusammengefassten Zellbereich angezeigt wird</param>
            public MergeInfo(DgvMergedCells parent, int colStartIndex, int rowStartIndex,
                int colSpan, int rowSpan, DataGridViewContentAlignment alignment, string text)
            {
                parentMergedCells = parent;
                ColumnStartIndex = colStartIndex;
                ColumnSpan = colSpan;
                RowStartIndex = rowStartIndex;
                RowSpan = rowSpan;
                mText = text;
                Alignment = alignment;

                // Rows that are already read-only are skipped. In the others, every cell except
                // the start cell becomes read-only, so only the cell whose value the range shows
                // stays editable. The read-only flags are not reverted when the range is removed.
                for (int row = rowStartIndex; row < (rowStartIndex + rowSpan); row++) {
                    if (!Dgv.Rows[row].ReadOnly) {
                        for (int col = (row == rowStartIndex) ? colStartIndex + 1 : colStartIndex;
                            col < (colStartIndex + colSpan); col++)
                        {
                            Dgv[col, row].ReadOnly = true;
                        }
                    }
                }

                // Repaints the new range right away. AddMergedCells adds the object to the list
                // only after this returns.
                Invalidate();
            }


            /// <summary>
            /// Füllt die Inhalte des zusammengefassten Zellbereichs neu
            /// </summary>
            public void Invalidate()
            {
                // Requests a repaint of every cell in the range, because each cell paints its own
                // share of the merged area.
                for (int i = ColumnStartIndex; i <= ColumnEndIndex; i++) {
                    for (int j = RowStartIndex; j <= RowEndIndex; j++) {
                        parentMergedCells.DataGridView.InvalidateCell(i, j);
                    }
                }
            }


            #region "IMergedCellsInfo-Implementierung"

            /// <summary>
            /// Berechnet die Gesamtbreite des zusammengefassten Spaltenbereichs
            /// </summary>
            /// <param name="includeHiddenColumns">Auch ausgeblendete Spalten im Spaltenbereich<br/>
            /// in die Breitenberechnung einbeziehen?</param>
            /// <param name="includeNotDisplayed">Auch aktuell nicht angezeigte Spalten im Spaltenbereich<br/>
            /// in die Breitenberechnung einbeziehen?</param>
            /// <returns>Gesamtbreite der zusammengefassten Spalten</returns>
            public int GetTotalWidth(bool includeHiddenColumns, bool includeNotDisplayed)
            {
                return DgvMergeUtils.GetTotalWidth(Dgv, ColumnStartIndex, ColumnSpan, includeHiddenColumns,
                    includeNotDisplayed);
            }

            /// <summary>
            /// Berechnet die aktuell angezeigte Gesamtbreite des zusammengefassten
            /// Spaltenbereichs
            /// </summary>
            /// <param name="includeHiddenColumns">Auch ausgeblendete Spalten im Spaltenbereich<br/>
            /// in die Breitenberechnung einbeziehen?</param>
            /// <returns>Gesamtbreite der zusammengefassten Spalten</returns>
            public int GetDisplayedWidth(bool includeHiddenColumns)
            {
                return DgvMergeUtils.GetDisplayedWidth(Dgv, ColumnStartIndex, ColumnSpan,
                    includeHiddenColumns);
            }

            /// <summary>
            /// Berechnet die Gesamthöhe des zusammengefassten Zeilenbereichs
            /// </summary>
            /// <param name="includeHiddenRows">Auch ausgeblendete Zeilen im Zeilenbereich<br/>
            /// in die Höhenberechnung einbeziehen?</param>
            /// <returns>Gesamthöhe der zusammengefassten Zeilen</returns>
            public int GetTotalHeight(bool includeHiddenRows)
            {
                return DgvMergeUtils.GetTotalHeight(Dgv, RowStartIndex, RowSpan, includeHiddenRows);
            }

            /// <summary>
            /// Berechnet die aktuell sichtbare Gesamthöhe des zusammengefassten Zeilenbereichs
            /// </summary>
            /// <param name="includeHiddenRows">Auch ausgeblendete Zeilen im Zeilenbereich<br/>
            /// in die Höhenberechnung einbeziehen?</param>
            /// <returns>Gesamthöhe der zusammengefassten Zeilen</returns>
            public int GetVisibleHeight(bool includeHiddenRows)
            {
                return DgvMergeUtils.GetDisplayedHeight(Dgv, RowStartIndex, RowSpan,
                    includeHiddenRows);
            }


            /// <summary>
            /// Throws InvalidOperationException instead of returning null when every column in the
            /// range is hidden. The other First/Last getters below follow the same rule for hidden
            /// or not displayed columns and rows.
            /// </summary>
            public int FirstVisibleColumn
            {
                get
                {
                    int? result = DgvMergeUtils.GetFirstVisibleColumn(Dgv, ColumnStartIndex,
                        ColumnSpan);
                    if (result == null) {
                        throw new InvalidOperationException("keine sichtbare Spalte im Spaltenbereich enthalten");
                    }
                    return (int)result;
                }
            }

            public int FirstDisplayedColumn
            {
                get
                {
                    int? result = DgvMergeUtils.GetFirstDisplayedColumn(Dgv, ColumnStartIndex,
                        ColumnSpan);
                    if (result == null) {
                        throw new InvalidOperationException(
                            "keine angezeigte Spalte im Spaltenbereich enthalten");
                    }
                    return (int)result;
                }
            }

            public int LastVisibleColumn
            {
                get
                {
                    int? result = DgvMergeUtils.GetLastVisibleColumn(Dgv, ColumnStartIndex,
                        ColumnSpan);
                    if (result == null) {
                        throw new InvalidOperationException("keine sichtbare Spalte im Spaltenbereich enthalten");
                    }
                    return (int)result;
                }
            }

            public int LastDisplayedColumn
            {
                get
                {
                    int? result = DgvMergeUtils.GetLastDisplayedColumn(Dgv, ColumnStartIndex,
                        ColumnSpan);
                    if (result == null) {
                        throw new InvalidOperationException(
                            "keine angezeigte Spalte im Spaltenbereich enthalten");
                    }
                    return (int)result;
                }
            }

            public int FirstVisibleRow
            {
                get
                {
                    int? result = DgvMergeUtils.GetFirstVisibleRow(Dgv, RowStartIndex, RowSpan);
                    if (result == null) {
                        throw new InvalidOperationException("keine sichtbare Zeile im Zeilenbereich enthalten");
                    }
                    return (int)result;
                }
            }

            public int LastVisibleRow
            {
                get
                {
                    int? result = DgvMergeUtils.GetLastVisibleRow(Dgv, RowStartIndex, RowSpan);
                    if (result == null) {
                        throw new InvalidOperationException("keine sichtbare Zeile im Zeilenbereich enthalten");
                    }
                    return (int)result;
                }
            }


            /// <summary>
            /// Ermittelt den Y-Wert des oberen Endes des zusammengefassten Zellbereichs
            /// </summary>
            /// <param name="includeHiddenRows">Auch ausgeblendete Zeilen im Zeilenbereich<br/>
            /// in die Ermittlung einbeziehen?</param>
            /// <returns>Y-Wert des oberen Endes des zusammengefassten Zellbereichs in Pixeln<br/>
            /// (im <see cref="T:DataGridView">DataGridView</see> gemessen)</returns>
            public int GetTop(bool includeHiddenRows)
            {
                // The range may start with a hidden row. Without includeHiddenRows, the first
                // visible row is used instead, and the FirstVisibleRow getter throws when the
                // range has no visible row.
                int rowIndex = includeHiddenRows ? RowStartIndex : FirstVisibleRow;
                // Any displayed column serves here, because only the vertical position of the row
                // is read.
                int colIndex = Dgv.FirstDisplayedCell.ColumnIndex;
                Rectangle rect = Dgv.GetCellDisplayRectangle(colIndex, rowIndex, false);
                // A height that differs from the row height means the row is cut off at the top by
                // scrolling. The top is then derived from the bottom of the last row. Example:
                // last row bottom at 100 with a total height of 60 gives a top of 40. The result
                // may be negative when the top lies above the visible area.
                if (rect.Height != Dgv.Rows[rowIndex].Height) {
                    int rowIndex2 = includeHiddenRows ? RowEndIndex : LastVisibleRow;
                    Rectangle rect2 = Dgv.GetCellDisplayRectangle(colIndex, rowIndex2, false);
                    return rect2.Bottom - GetTotalHeight(includeHiddenRows);
                }
                return rect.Top;
            }

            /// <summary>
            /// Die letzte angezeigte Zelle des zusammengefassten Zellbereichs zurückgeben
            /// </summary>
            /// <returns>Zelle des <see cref="T:DataGridView">DataGridView</see>,
            /// die vom Zellbereich eingenommen wird und zuletzt angezeigt wird;
            /// <see langword="null"/>, falls der <c>MergeInfo</c>-Zellbereich komplett nichtangezeigt ist</returns>
            public DataGridViewCell GetLastDisplayedCell()
            {
                // Scans from the rightmost column and, inside it, from the bottom row. The first
                // displayed cell found is therefore the last displayed cell of the range. The
                // range may be partly scrolled out, so the first cell cannot serve as the anchor.
                for (int i = ColumnEndIndex; i >= ColumnStartIndex; i--) {
                    for (int j = RowEndIndex; j >= RowStartIndex; j--) {
                        DataGridViewCell cell = Dgv[i, j];
                        if (cell.Displayed) {
                            return cell;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Berechnet ein Rechteck, welches den zusammengefassten Bereich im
            /// &quot;DataGridView&quot;-Steuerelement eindeutig spezifiziert
            /// </summary>
            /// <returns>Rechteck, welches den zusammengefassten Bereich im Steuerelement
            /// spezifiziert</returns>
            public Rectangle GetMergedCellsRect()
            {
                var lastCell = GetLastDisplayedCell();
                if (lastCell == null) {
                    return Rectangle.Empty;
                }

                var lastRect = Dgv.GetCellDisplayRectangle(lastCell.ColumnIndex, lastCell.RowIndex, false);

                for (int i = ColumnStartIndex; i <= ColumnEndIndex; i++) {
                    if (Dgv.Columns[i].Visible) {
                        int width = Dgv.Columns[i].Width;
                        if (i < lastCell.ColumnIndex) {
                            lastRect.X -= width;
                            lastRect.Width += width;
                        } else if (i > lastCell.ColumnIndex) {
                            lastRect.Width += width;
                        }
                    }
                }

                for (int i = RowStartIndex; i <= RowEndIndex; i++) {
                    if (Dgv.Rows[i].Visible) {
                        int height = Dgv.Rows[i].Height;
                        if (i < lastCell.RowIndex) {
                            lastRect.Y -= height;
                            lastRect.Height += height;
                        } else if (i > lastCell.RowIndex) {
                            lastRect.Height += height;
                        }
                    }
                }

                return lastRect;
            }

            /// <summary>
            /// Berechnet den Mergestatus der angegebenen Zelle
            /// </summary>
            /// <param name="colIndex">Spaltenindex der Zelle</param>
            /// <param name="rowIndex">Zeilenindex der Zelle</param>
            /// <returns>Mergestatus der angegebenen Zelle</returns>
            public MergedCellStates GetMergeStatus(int colIndex, int rowIndex)
            {
                MergedCellStates retState = MergedCellStates.No;
                if (colIndex >= ColumnStartIndex && colIndex <= ColumnEndIndex && rowIndex >= RowStartIndex
                    && rowIndex <= RowEndIndex) {
                    retState |= MergedCellStates.Yes;

                    if (Dgv.Columns[colIndex].Visible) {
                        retState |= MergedCellStates.YesVisibleColumn;
                    }

                    if (colIndex == ColumnStartIndex) {
                        retState |= MergedCellStates.FirstColumn;

                        if (Dgv.Columns[colIndex].Visible) {
                            retState |= MergedCellStates.FirstVisibleColumn;
                        }
                    }

                    if (colIndex == ColumnEndIndex) {
                        retState |= MergedCellStates.LastColumn;

                        if (Dgv.Columns[colIndex].Visible) {
                            retState |= MergedCellStates.LastVisibleColumn;
                        }
                    }

                    // These checks catch cells in the middle of the range that become first or
                    // last visible because the edge columns are hidden.
                    if (Dgv.Columns[colIndex].Visible) {
                        if ((retState & MergedCellStates.FirstVisibleColumn)
                            != MergedCellStates.FirstVisibleColumn) {
                            bool firstVisibleCol = true;
                            for (int i = colIndex - 1; i >= ColumnStartIndex; i--) {
                                if (Dgv.Columns[i].Visible) {
                                    firstVisibleCol = false;
                                }
                            }

                            if (firstVisibleCol) {
                                retState |= MergedCellStates.FirstVisibleColumn;
                            }
                        }
                        if ((retState & MergedCellStates.LastVisibleColumn)
                            != MergedCellStates.LastVisibleColumn) {
                            bool lastVisibleCol = true;
                            for (int i = colIndex + 1; i <= ColumnEndIndex; i++) {
                                if (Dgv.Columns[i].Visible) {
                                    lastVisibleCol = false;
                                }
                            }

                            if (lastVisibleCol) {
                                retState |= MergedCellStates.LastVisibleColumn;
                            }
                        }
                    }

                    if (Dgv.Rows[rowIndex].Visible) {
                        retState |= MergedCellStates.YesVisibleRow;
                    }

                    if (rowIndex == RowStartIndex) {
                        retState |= MergedCellStates.FirstRow;

                        if (Dgv.Rows[rowIndex].Visible) {
                            retState |= MergedCellStates.FirstVisibleRow;
                        }
                    }

                    if (rowIndex == RowEndIndex) {
                        retState |= MergedCellStates.LastRow;

                        if (Dgv.Rows[rowIndex].Visible) {
                            retState |= MergedCellStates.LastVisibleRow;
                        }
                    }

                    // Same rule as for columns: edge rows that are hidden pass the first or last
                    // visible flag to the nearest visible row.
                    if (Dgv.Rows[rowIndex].Visible) {
                        if ((retState & MergedCellStates.FirstVisibleRow)
                            != MergedCellStates.FirstVisibleRow) {
                            bool firstVisibleRow = true;
                            for (int i = rowIndex - 1; i >= RowStartIndex; i--) {
                                if (Dgv.Rows[i].Visible) {
                                    firstVisibleRow = false;
                                }
                            }

                            if (firstVisibleRow) {
                                retState |= MergedCellStates.FirstVisibleRow;
                            }
                        }
                        if ((retState & MergedCellStates.LastVisibleRow)
                            != MergedCellStates.LastVisibleRow) {
                            bool lastVisibleRow = true;
                            for (int i = rowIndex + 1; i <= RowEndIndex; i++) {
                                if (Dgv.Rows[i].Visible) {
                                    lastVisibleRow = false;
                                }
                            }

                            if (lastVisibleRow) {
                                retState |= MergedCellStates.LastVisibleRow;
                            }
                        }
                    }
                }
                return retState;
            }

            #endregion
        }

        #endregion


        #region "MergeInfos"

        /// <summary>
        /// Alle zusammengefassten Zellbereiche auf dem
        /// <see cref="P:DataGridView">DataGridView</see>
        /// </summary>
        private readonly List<MergeInfo> mMergeInfos = new List<MergeInfo>();

        /// <summary>
        /// Span 0 makes this range empty, so it never matches a cell. The private GetMergeStatus
        /// hands it out instead of null when no range matches.
        /// </summary>
        private readonly MergeInfo DummyMergeInfo = null;

        private IList<MergeInfo> MergeInfos
        {
            get { return mMergeInfos; }
        }


        /// <summary>
        /// Anzahl der gespeicherten <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekte</see>
        /// </summary>
        public int Count
        {
            get { return MergeInfos.Count; }
        }

        /// <summary>
        /// Gibt das <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekt</see>
        /// am angegebenen Index zurück
        /// </summary>
        /// <param name="index">Index des
        /// <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekts</see></param>
        /// <returns>Das <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekt</see>
        /// bzw. <see langword="null"/>, wenn der Index zu groß ist</returns>
        public IMergedCellsInfo this[int index]
        {
            get
            {
                // Only indexes past the end return null. A negative index still throws from the
                // list.
                if (index < MergeInfos.Count) {
                    return MergeInfos[index];
                }
                return null;
            }
        }

        /// <summary>
        /// Entfernt das <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekt</see>
        /// am angegebenen Index
        /// </summary>
        /// <param name="index">Index des zu entfernenden
        /// <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekts</see></param>
        public void RemoveAt(int index)
        {
            // The object is read before removal so its cells can be repainted without the merged
            // drawing.
            MergeInfo mergeInfo = MergeInfos[index];
            MergeInfos.RemoveAt(index);
            mergeInfo.Invalidate();
        }

        /// <summary>
        /// Entfernt das angegebene <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekt</see>
        /// </summary>
        /// <param name="mi">Das zu entfernende
        /// <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekt</see></param>
        public void Remove(IMergedCellsInfo mi)
        {
            MergeInfo mergeInfo = mi as MergeInfo;
            if (mergeInfo == null) {
                return;
            }
            MergeInfos.Remove(mergeInfo);
            mergeInfo.Invalidate();
        }

        /// <summary>
        /// Löscht alle aktuell registrierten <see cref="T:IMergedCellsInfo">IMergedCellsInfo-Objekte</see>
        /// </summary>
        public void Clear()
        {
            MergeInfos.Clear();
            // Every range has been dropped, so the whole grid is repainted instead of single
            // ranges.
            DataGridView.Invalidate();
        }

        /// <summary>
        /// Zurverfügungstellung des DataGridView-Steuerelements
        /// </summary>
        public DataGridView DataGridView { get; protected set; }


        /// <summary>
        /// Ranges are checked in insertion order and the first match wins. A cell in overlapping
        /// ranges therefore belongs to the earliest one added. On No, info is the empty dummy range
        /// and never null.
        /// </summary>
        private MergedCellStates GetMergeStatus(int colIndex, int rowIndex, out MergeInfo info)
        {
            info = DummyMergeInfo;
            foreach (MergeInfo currInfo in MergeInfos) {
                MergedCellStates result = currInfo.GetMergeStatus(colIndex, rowIndex);
                if (result != MergedCellStates.No) {
                    info = currInfo;
                    return result;
                }
            }
            return MergedCellStates.No;
        }
        #endregion


        #region "Konstruktoren und Destruktoren"

        /// <summary>
        /// Erzeugt ein neues <see cref="T:DgvMergedCells"/>-Objekt für das übergebene 
        /// DataGridView-Steuerelement
        /// </summary>
        /// <param name="dgv">DataGridView-Steuerelement</param>
        /// <exception cref="ArgumentNullException" />
        public DgvMergedCells(DataGridView dgv)
        {
            if (dgv == null) {
                throw new ArgumentNullException("dgv");
            }

            DataGridView = dgv;
            DummyMergeInfo = new MergeInfo(this, 0, 0, 0, 0,
                DataGridViewContentAlignment.MiddleLeft, string.Empty);

            #region "EventHandler hinzufügen"

            // Painting and value changes must be routed through the merged ranges for the merged
            // drawing to appear and stay current.
            dgv.CellPainting += OnCellPainting;
            dgv.CellValueChanged += OnCellValueChanged;
            // The whole grid is repainted on scroll. The grid only repaints newly exposed cells,
            // and merged cells that are partly visible would otherwise keep stale drawing from
            // their old position.
            dgv.Scroll += delegate { dgv.Invalidate(); };

            #endregion

            dgv.Invalidate();
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1 and never belong to a range.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) {
                return;
            }
            MergeInfo mi;
            if (GetMergeStatus(e.ColumnIndex, e.RowIndex, out mi) == MergedCellStates.No) {
                return;
            }
            // A changed value in any cell of a range repaints the whole range, since the merged
            // text may come from the start cell.
            mi.Invalidate();
        }

        /// <summary>
        /// Every cell inside a merged range paints the whole merged rectangle, clipped to its own
        /// display area, so the text looks continuous across cells. Header cells (index -1) are
        /// never merged and keep their default painting.
        /// </summary>
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) {
                return;
            }

            MergeInfo mi;
            if (GetMergeStatus(e.ColumnIndex, e.RowIndex, out mi) == MergedCellStates.No) {
                return;
            }

            // Returns Rectangle.Empty only when no cell of the range is displayed, so there is
            // nothing to draw.
            Rectangle rect = mi.GetMergedCellsRect();
            if (rect == Rectangle.Empty) {
                return;
            }
            // The clip area is this cell's visible area (cutOverflow true). Without it, the cell
            // being painted would draw over neighbours that paint themselves afterwards.
            Rectangle clipRect =
                DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);

            // The border is painted over the full merged rectangle before shrinking it. The fill
            // below then leaves the right and bottom border lines in place.
            e.Paint(rect, DataGridViewPaintParts.Border);

            rect.Height -= 1;
            rect.Width -= 1;
            using (Brush backBrush =
                new SolidBrush(DataGridView.DefaultCellStyle.BackColor))
            using (Brush textBrush = new SolidBrush(DataGridView.ForeColor))
            try {
                // Replace first, then intersect: the drawing is limited to both the merged area
                // and this one cell.
                e.Graphics.SetClip(rect, System.Drawing.Drawing2D.CombineMode.Replace);
                e.Graphics.IntersectClip(clipRect);

                e.Graphics.FillRectangle(backBrush, rect);

                // Text source order: an explicit Text wins, then the cell's FormattedValue, then
                // the raw Value formatted with GetFormat. A null value gives empty text, and
                // nothing is drawn.
                string text = string.Empty;
                if (mi.Text != null) {
                    text = mi.Text;
                } else if (DataGridView[mi.ColumnStartIndex, mi.RowStartIndex].FormattedValue
                    != null) {
                    text = DataGridView[mi.ColumnStartIndex,
                        mi.RowStartIndex].FormattedValue.ToString();
                } else {
                    object val = DataGridView[mi.ColumnStartIndex, mi.RowStartIndex].Value;
                    if (val != null) {
                        IFormattable ifObj = val as IFormattable;
                        if (ifObj != null) {
                            string format = GetFormat(mi.ColumnStartIndex, mi.RowStartIndex);
                            if (string.IsNullOrEmpty(format)) {
                                text = ifObj.ToString();
                            } else {
                                text = ifObj.ToString(format, CultureInfo.CurrentCulture);
                            }
                        } else {
                            text = val.ToString();
                        }
                    }
                }
                if (!string.IsNullOrWhiteSpace(text)) {
                    using (StringFormat sf = DgvMergeUtils.GetStringFormat(mi.Alignment)) {
                         // NoClip stops the layout rectangle from cutting glyphs at its edge. The
                         // Graphics clip set above still limits the output to this cell.
                         sf.FormatFlags |= StringFormatFlags.NoClip;
                        e.Graphics.DrawString(text, DataGridView.Font, textBrush, rect,
                            sf);
                    }
                }
            } finally {
                // Runs in finally so a failed draw never leaves the clip on the shared Graphics
                // for the next cell.
                e.Graphics.ResetClip();
            }
            // Set only after custom drawing, so the grid skips its own painting of this cell. The
            // early returns above leave default painting active.
            e.Handled = true;
        }

        #endregion


        #region "Funktionsmethoden"

        /// <summary>
        /// Fügt einen Zellbereich im zugrundeliegenden <see cref="T:DataGridView">DataGridView</see>
        /// zusammen
        /// </summary>
        /// <param name="col">Ab Startspaltenindex des zusammengefassten Bereichs
        /// im <see cref="P:DataGridView">DataGridView-Steuerelement</see></param>
        /// <param name="row">Ab Startzeilenindex des zusammengefassten Bereichs
        /// im <see cref="P:DataGridView">DataGridView-Steuerelement</see></param>
        /// <param name="colSpan">Anzahl der zusammengefassten Spalten</param>
        /// <param name="rowSpan">Anzahl der zusammengefassten Zeilen</param>
        /// <param name="alignment">Textausrichtung im zusammengefassten Zellbereich</param>
        /// <param name="text">Text, der im zusammengefassten Zellbereich angezeigt wird</param>
        public IMergedCellsInfo AddMergedCells(int col, int row, int colSpan, int rowSpan,
            DataGridViewContentAlignment alignment, string text)
        {
            var mi = new MergeInfo(this, col, row, colSpan, rowSpan, alignment, text);
            MergeInfos.Add(mi);
            return mi;
        }

        /// <summary>
        /// Gibt das Zellenformat für die mit <c>col</c> und <c>row</c>
        /// referenzierte Zelle zurück
        /// </summary>
        /// <returns>Das Zellenformat für die mit <c>col</c> und <c>row</c>
        /// referenzierte Zelle<br/>
        /// bzw. ein leerer String, wenn kein Format spezifiziert wird</returns>
        public virtual string GetFormat(int col, int row)
        {
            // The cell's own format takes precedence over the column's default format. Indexes
            // outside the grid yield an empty string instead of an exception.
            try
            {
                DataGridViewCell cell = DataGridView[col, row];
                if (!string.IsNullOrEmpty(cell.Style.Format))
                    return cell.Style.Format;
                DataGridViewColumn column = DataGridView.Columns[col];
                if (!string.IsNullOrEmpty(column.DefaultCellStyle.Format))
                    return column.DefaultCellStyle.Format;
                return string.Empty;
            }
            catch (ArgumentOutOfRangeException)
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
