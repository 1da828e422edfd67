/*
 * Adds a two-band header to a WinForms DataGridView: a top band drawn once across each registered
 * group of adjacent columns, and a bottom band with each column's own text and optional image. The
 * constructor makes the header taller by the top band's height and hooks the grid's CellPainting,
 * MouseMove, MouseUp and ColumnHeadersHeightChanged events. Each header cell that a group covers
 * is painted by looking up its MergeInfo, working out the top and bottom rectangles, and handing
 * the drawing to a DgvHeaderPainter; unmerged cells are painted the same way only when
 * PaintAllHeaders is set. Dragging a header with the left button records a ColMove, and the drop
 * calls ReorderColumns. ReorderColumns rewrites DisplayIndex values so that a group's columns stay
 * next to each other. Groups are stored by column Index, not DisplayIndex, and each MergeInfo
 * repaints its header cells when its text, image or font changes.
 */
using ClosedXML.Excel;
using JetBrains.Annotations;
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using Utilities.Data;

namespace Utilities.Components
{
    /// <summary>
    /// Owns the list of column groups and the per-column header images for one grid, and does all
    /// header painting and drag-reordering for that grid.
    /// </summary>
    public class DgvMergedHeaders
    {
        /// <summary>
        /// Groups in insertion order; when ranges overlap, the earliest added group is the one
        /// every lookup finds.
        /// </summary>
        private readonly List<MergeInfo> mMergeInfos = new List<MergeInfo>();
        protected IList<MergeInfo> MergeInfos
        {
            get { return mMergeInfos; }
        }
        /// <summary>
        /// Bottom-band images keyed by column Index; a column with no entry has no image.
        /// </summary>
        protected Dictionary<int, Image> Images { get; } = new Dictionary<int, Image>();
        public int Count
        {
            get { return MergeInfos.Count; }
        }
        /// <summary>
        /// An index at or past Count yields null instead of throwing; a negative index still
        /// reaches the list and throws.
        /// </summary>
        public MergeInfo this[int index]
        {
            get
            {
                if (index >= MergeInfos.Count)
                {
                    return (MergeInfo)null;
                }

                return MergeInfos[index];
            }
        }
        /// <summary>
        /// The item is read before removal so its header cells can still be repainted afterwards;
        /// for an index too large, the indexer gives null and List.RemoveAt then throws.
        /// </summary>
        public void RemoveAt(int index)
        {
            var mi = this[index];
            MergeInfos.RemoveAt(index);
            if (mi != null)
            {
                mi.Invalidate();
            }
        }
        public void Remove(MergeInfo mi)
        {
            if (mi != null)
            {
                MergeInfos.Remove(mi);
                mi.Invalidate();
            }
        }
        /// <summary>
        /// Several groups may be dropped at once, so the whole grid is repainted rather than each
        /// range.
        /// </summary>
        public void Clear()
        {
            MergeInfos.Clear();
            DataGridView.Invalidate();
        }
        /// <summary>
        /// Sets the image first, so the padding it applies is in place before the text and
        /// alignment change; the tooltip is left untouched when null is passed.
        /// </summary>
        public DataGridViewColumn SetTextAndImage(int colIndex, string? text, Image? img,
            DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleCenter, string? toolTipText = null)
        {
            SetImage(colIndex, img);
            var col = DataGridView.Columns[colIndex];
            col.HeaderText = text;
            col.HeaderCell.Style.Alignment = alignment;
            if (toolTipText != null)
            {
                col.HeaderCell.ToolTipText = toolTipText;
            }
            return col;
        }
        /// <summary>
        /// Reserves left padding of the image width plus 6 pixels (a 16-pixel image gives 22);
        /// passing null drops the entry and resets all header padding of that column to zero.
        /// </summary>
        public void SetImage(int colIndex, [CanBeNull] Image img)
        {
            if (img != null)
            {
                Images[colIndex] = img;
                DataGridView.Columns[colIndex].HeaderCell.Style.Padding = new Padding(img.Width + 6, 0, 0, 0);
            }
            else
            {
                Images.Remove(colIndex);
                DataGridView.Columns[colIndex].HeaderCell.Style.Padding = new Padding(0);
            }
        }
        public Image? GetImage(int colIndex)
        {
            return Images.TryGetValue(colIndex, out var img) ? img : null;
        }
        /// <summary>
        /// The grid is set once in the constructor; all event handlers and MergeInfo objects reach
        /// it through this property.
        /// </summary>
        public DataGridView DataGridView { get; protected set; }
        /// <summary>
        /// Pixel split of the header height between the bottom band and the top band; new groups
        /// take TopHeight when they are added.
        /// </summary>
        int BottomHeight;
        int TopHeight;
        private readonly DgvHeaderPainter dgvHeaderPainter;
        /// <summary>
        /// Shared by every instance built without its own painter.
        /// </summary>
        private static readonly DgvHeaderPainter defaultDgvHeaderPainter = new DgvHeaderPainter();

        /// <summary>
        /// Returns the first group whose range holds the column. When no group does, info is set to
        /// DummyMergeInfo, so callers always get a non-null object.
        /// </summary>
        private MergedHeaderStates GetMergeStatus(int index, out MergeInfo info)
        {
            info = DummyMergeInfo;
            foreach (var mergeInfo in MergeInfos)
            {
                var status = mergeInfo.GetMergeStatus(DataGridView, index);
                if (status != MergedHeaderStates.No)
                {
                    info = mergeInfo;
                    return status;
                }
            }
            return MergedHeaderStates.No;
        }

        /// <summary>
        /// Has start 0 and span 0, so its ColumnEndIndex is -1 and its own status check never
        /// matches any column.
        /// </summary>
        readonly MergeInfo DummyMergeInfo;
        private bool mPaintAllHeaders;
        /// <summary>
        /// When true, unmerged header cells are also owner-painted, with their own text over the
        /// full cell height; a changed value repaints the whole grid.
        /// </summary>
        public bool PaintAllHeaders
        {
            get { return mPaintAllHeaders; }
            set
            {
                if (mPaintAllHeaders != value)
                {
                    mPaintAllHeaders = value;
                    DataGridView.Invalidate();
                }
            }
        }

        /// <summary>
        /// A null painter falls back to the shared default one.
        /// </summary>
        public DgvMergedHeaders(DataGridView dgv, int topHeight)
            : this(dgv, topHeight, null, false, false)
        {

        }

        /// <summary>
        /// Null while no drag is in progress; set on the first left-button move over a column
        /// header and cleared on mouse up.
        /// </summary>
        ColMove? movingColumn;
        public bool AllowUserToOrderColumns { get; set; }

        /// <summary>
        /// Pairs the column being dragged with the header it is currently over; both start as the
        /// same column.
        /// </summary>
        private sealed class ColMove
        {
            public DataGridViewColumn CurrentTargetColumn { get; set; }
            public DataGridViewColumn Column { get; }
            public ColMove(DataGridViewColumn column)
            {
                Column = column;
                CurrentTargetColumn = column;
            }
        }
        /// <summary>
        /// A negative topHeight makes the top band as tall as the grid's current header.
        /// </summary>
        public DgvMergedHeaders(DataGridView dgv, int topHeight, DgvHeaderPainter? dgvHeaderPainter, bool paintAllHeaders = false, bool allowUserToOrderColumns = false)
        {
            if (dgv == null)
            {
                throw new ArgumentNullException(nameof(dgv));
            }

            DataGridView = dgv;
            // DataGridView must already be assigned here, because the setter repaints the grid
            // when the value changes.
            PaintAllHeaders = paintAllHeaders;
            this.dgvHeaderPainter = dgvHeaderPainter ?? defaultDgvHeaderPainter;
            AllowUserToOrderColumns = allowUserToOrderColumns;

            // Its constructor's invalidation loop runs over an empty range, so it is safe to build
            // before any columns are checked.
            DummyMergeInfo = new MergeInfo(this, 0, 0, string.Empty, 0);
            BottomHeight = DataGridView.ColumnHeadersHeight;
            // Example: a 23-pixel header with topHeight -1 gives TopHeight 23, and the header then
            // grows to 46.
            TopHeight = topHeight < 0 ? BottomHeight : topHeight;

            // The handler is attached only after this change, so growing the header here does not
            // rescale TopHeight and BottomHeight.
            dgv.ColumnHeadersHeight += TopHeight;
            // Users can no longer drag the header height; code that changes it still raises
            // ColumnHeadersHeightChanged.
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv.ColumnHeadersHeightChanged += OnColumnHeadersHeightChanged;
            dgv.CellPainting += OnCellPainting;
            dgv.MouseMove += OnMouseMove;
            dgv.MouseUp += OnMouseUp;
        }

        /// <summary>
        /// Only acts while the left button is held; a drag starts or moves only over a column
        /// header cell, where the hit test reports row -1.
        /// </summary>
        protected virtual void OnMouseMove(object? sender, MouseEventArgs e)
        {
            if (!AllowUserToOrderColumns)
            {
                return;
            }

            if ((e.Button & MouseButtons.Left) == 0)
            {
                return;
            }

            var hitInfo = DataGridView.HitTest(e.X, e.Y);
            if (hitInfo.ColumnIndex >= 0 && hitInfo.RowIndex == -1)
            {
                if (movingColumn != null)
                {
                    var oldTarget = movingColumn.CurrentTargetColumn;
                    bool invalidateOldTarget = false;
                    bool invalidateNewTarget = false;
                    if (hitInfo != null)
                    {
                        // A change of target column marks both the old and the new header cell for
                        // repainting, so the blue drop marker moves with the mouse.
                        if (movingColumn.CurrentTargetColumn.Index != hitInfo.ColumnIndex)
                        {
                            invalidateOldTarget = true;
                            invalidateNewTarget = true;
                        }

                        movingColumn.CurrentTargetColumn = DataGridView.Columns[hitInfo.ColumnIndex];
                    }

                    if (invalidateOldTarget && oldTarget != null)
                    {
                        DataGridView.InvalidateCell(oldTarget.Index, -1);
                    }

                    if (invalidateNewTarget && movingColumn.CurrentTargetColumn != null)
                    {
                        DataGridView.InvalidateCell(movingColumn.CurrentTargetColumn.Index, -1);
                    }
                }
                else if (Cursor.Current != Cursors.SizeWE)
                {
                    movingColumn = new ColMove(DataGridView.Columns[hitInfo.ColumnIndex]);
                }
            }
        }

        /// <summary>
        /// A drop on another column's header reorders; a drop on the same column or outside any
        /// column only ends the drag.
        /// </summary>
        protected virtual void OnMouseUp(object? sender, MouseEventArgs e)
        {
            if (!AllowUserToOrderColumns)
            {
                return;
            }

            if (movingColumn != null)
            {
                var hitInfo = DataGridView.HitTest(e.X, e.Y);
                if (hitInfo.ColumnIndex >= 0 && hitInfo.ColumnIndex != movingColumn.Column.Index)
                {
                    ReorderColumns(movingColumn.Column, DataGridView.Columns[hitInfo.ColumnIndex]);
                }

                movingColumn = null;
            }
        }

        /// <summary>
        /// Keeps the top/bottom ratio when the header height changes. Example: 23 and 23 give a
        /// factor of 0.5, so a new height of 60 gives 30 and 30. Truncation can lose a pixel, so 47
        /// gives 23 and 23. MergeInfo objects keep their own TopHeight.
        /// </summary>
        protected void OnColumnHeadersHeightChanged(object? sender, EventArgs e)
        {
            var factor = ((double)TopHeight) / ((double)(TopHeight + BottomHeight));
            TopHeight = (int)(DataGridView.ColumnHeadersHeight * factor);
            BottomHeight = (int)(DataGridView.ColumnHeadersHeight * (1 - factor));
        }

        /// <summary>
        /// Moves the column into the target's display slot and shifts every column in between by
        /// one toward the gap. Example: order A B C D, moving D onto B: D gets 1, B gets 2, C gets
        /// 3, giving A D B C. If both have the same DisplayIndex, nothing changes.
        /// </summary>
        protected void SwapDisplayIndices([JetBrains.Annotations.NotNull] DataGridViewColumn movingColumn, [JetBrains.Annotations.NotNull] DataGridViewColumn targetColumn)
        {
            if (movingColumn == null)
            {
                throw new ArgumentNullException(nameof(movingColumn));
            }

            if (targetColumn == null)
            {
                throw new ArgumentNullException(nameof(targetColumn));
            }

            var targetColIndex = targetColumn.DisplayIndex;
            var movingColIndex = movingColumn.DisplayIndex;

            // Snapshot of the display order taken before any index is rewritten, so positions in
            // the array still reflect the old order.
            var colarray = DataGridView.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToArray();
            if (targetColIndex < movingColIndex)
            {
                int tempDisplayIndex = targetColIndex;
                movingColumn.DisplayIndex = tempDisplayIndex++;
                for (int i = targetColIndex; i <= movingColIndex; i++)
                {
                    if (!ReferenceEquals(colarray[i], movingColumn))
                    {
                        colarray[i].DisplayIndex = tempDisplayIndex++;
                    }
                }
            }
            else if (targetColIndex > movingColIndex)
            {
                int tempDisplayIndex = targetColIndex;
                movingColumn.DisplayIndex = tempDisplayIndex--;
                for (int i = targetColIndex; i >= movingColIndex; --i)
                {
                    if (!ReferenceEquals(colarray[i], movingColumn))
                    {
                        colarray[i].DisplayIndex = tempDisplayIndex--;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the reorder rule from group membership: an ungrouped column moves alone, a
        /// column moved inside its own group is reordered within it, and a grouped column dropped
        /// outside its group moves the whole group.
        /// </summary>
        protected void ReorderColumns([JetBrains.Annotations.NotNull] DataGridViewColumn movingColumn, [JetBrains.Annotations.NotNull] DataGridViewColumn targetColumn)
        {
            if (movingColumn == null)
            {
                throw new ArgumentNullException(nameof(movingColumn));
            }

            if (targetColumn == null)
            {
                throw new ArgumentNullException(nameof(targetColumn));
            }

            var status = GetMergeStatus(movingColumn.Index, out var mergedHeaders);

            if (status == MergedHeaderStates.No)
            {
                // A drop onto a merged group places the column beside the group, not inside it.
                if (GetMergeStatus(targetColumn.Index, out var targetGroup) != MergedHeaderStates.No)
                {
                    // Coming from the right, the first group column is used as target, so the
                    // moved column lands left of the group; coming from the left, the last is
                    // used, so it lands to the right. The group is never split.
                    var groupColumns = targetGroup.GetColumns().OrderBy(c => c.DisplayIndex).ToArray();
                    targetColumn = movingColumn.DisplayIndex > targetColumn.DisplayIndex ? groupColumns.First() : groupColumns.Last();
                }

                SwapDisplayIndices(movingColumn, targetColumn);
                return;
            }

            var mergedColumns = mergedHeaders.GetColumns().OrderBy(c => c.DisplayIndex).ToArray();

            // A single-column group is moved like an ordinary column.
            if (mergedColumns.Length <= 1 || (!mergedColumns.Contains(movingColumn) && !mergedColumns.Contains(targetColumn)))
            {
                SwapDisplayIndices(movingColumn, targetColumn);
                return;
            }

            // Movement inside a group is blocked when the group has a fixed column order.
            if (mergedColumns.Contains(movingColumn) && mergedColumns.Contains(targetColumn))
            {
                if (!mergedHeaders.FixedColumnOrder)
                {
                    SwapDisplayIndices(movingColumn, targetColumn);
                }

                return;
            }


            // From here on the whole group leaves its span: the moving column and its group mates
            // are packed together at the target, and the columns they pass shift over.
            int firstMergedColumnIndex = mergedColumns.First().DisplayIndex;
            int lastMergedColumnIndex = mergedColumns.Last().DisplayIndex;
            var allColumns = DataGridView.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToArray();

            // Example: order X Y G1 G2, group {G1,G2}, G2 dropped on X: G2 gets 0, G1 gets 1, X
            // gets 2, Y gets 3. With a fixed order the group keeps G1 G2 and the moving column
            // gets no slot of its own.
            if (targetColumn.DisplayIndex < firstMergedColumnIndex)
            {
                int startIndex = targetColumn.DisplayIndex;
                int temp = startIndex;
                if (!mergedHeaders.FixedColumnOrder)
                {
                    movingColumn.DisplayIndex = temp++;
                }

                foreach (var column in mergedColumns)
                {
                    if (mergedHeaders.FixedColumnOrder || !ReferenceEquals(column, movingColumn))
                    {
                        column.DisplayIndex = temp++;
                    }
                }

                for (int i = startIndex; i <= lastMergedColumnIndex; ++i)
                {
                    if (!mergedColumns.Contains(allColumns[i]))
                    {
                        allColumns[i].DisplayIndex = temp++;
                    }
                }
            }
            else if (targetColumn.DisplayIndex > lastMergedColumnIndex)
            {
                int startIndex = targetColumn.DisplayIndex;
                int temp = startIndex;
                if (!mergedHeaders.FixedColumnOrder)
                {
                    movingColumn.DisplayIndex = temp--;
                }

                foreach (var column in Enumerable.Reverse(mergedColumns))
                {
                    if (mergedHeaders.FixedColumnOrder || !ReferenceEquals(column, movingColumn))
                    {
                        column.DisplayIndex = temp--;
                    }
                }

                for (int i = startIndex; i >= firstMergedColumnIndex; --i)
                {
                    if (!mergedColumns.Contains(allColumns[i]))
                    {
                        allColumns[i].DisplayIndex = temp--;
                    }
                }
            }
        }

        public bool IsMerged(int columnIndex)
        {
            return GetMergeStatus(columnIndex, out var _) != MergedHeaderStates.No;
        }

        /// <summary>
        /// Returns null for an ungrouped column instead of the dummy group that the lookup returns.
        /// </summary>
        public IMergedHeadersInfo? GetMergeInfo(int columnIndex)
        {
            var status = GetMergeStatus(columnIndex, out var infoTemp);
            return status == MergedHeaderStates.No ? null : infoTemp;
        }

        /// <summary>
        /// Handles only column header cells; the top-left corner cell (column -1) and data rows are
        /// left to the grid.
        /// </summary>
        protected virtual void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e == null || e.RowIndex >= 0 || e.ColumnIndex < 0)
            {
                return;
            }

            var status = GetMergeStatus(e.ColumnIndex, out var info);
            bool paintBottom = false;
            bool paintTop = true;

            // An unmerged cell is drawn with only its own header over the full cell, and only when
            // PaintAllHeaders is set.
            if (status == MergedHeaderStates.No)
            {
                if (!PaintAllHeaders)
                {
                    return;
                }

                paintBottom = true;
                paintTop = false;
            }

            // A group gets a bottom band only if at least one of its columns has an image or
            // non-empty header text; otherwise the group caption fills the whole header height.
            if (!paintBottom)
            {
                for (var i = info.ColumnStartIndex; i < info.ColumnStartIndex + info.ColumnSpan; i++)
                {
                    if (Images.ContainsKey(i))
                    {
                        paintBottom = true;
                        break;
                    }

                    if (!string.IsNullOrEmpty(DataGridView.Columns[i].HeaderText))
                    {
                        paintBottom = true;
                        break;
                    }
                }
            }

            e.PaintBackground(e.ClipBounds, true);

            var topRect = Rectangle.Empty;
            var botRect = Rectangle.Empty;
            if (paintTop)
            {
                // The top rectangle spans every visible column of the group; it is moved down one
                // pixel and shortened by one.
                topRect = info.GetTopRectangle(e.ColumnIndex, false);
                topRect.Y += 1;
                topRect.Height -= 1;

                botRect = info.GetBottomRectangle(e.ColumnIndex);
                if (!paintBottom)
                {
                    // Example: with TopHeight 23 and BottomHeight 23 the top rectangle goes from
                    // 22 pixels to 44 pixels high.
                    topRect.Height += botRect.Height - 1;
                }
            }
            else
            {
                botRect = info.GetFullRectangle(e.ColumnIndex);
            }

            // Both brushes take the grid's default header colours and are disposed once both bands
            // are drawn.
            using (Brush columnHeaderBackBrush = new SolidBrush(DataGridView.ColumnHeadersDefaultCellStyle.BackColor))
            using (Brush columnHeaderForeBrush = new SolidBrush(DataGridView.ColumnHeadersDefaultCellStyle.ForeColor))
            {
                if (paintTop)
                {
                    using (var fmt = DgvMergeUtils.GetStringFormat(info.Alignment))
                    {
                        PaintTop(e.Graphics, info, topRect, e.ColumnIndex, fmt, columnHeaderBackBrush, columnHeaderForeBrush, info.Font, info.Image, info.Text);
                    }
                }

                if (paintBottom)
                {
                    // The bottom band uses the column's own alignment, image, text and font; no
                    // sort glyph is passed.
                    using (var fmt = DgvMergeUtils.GetStringFormat(e.CellStyle.Alignment))
                    {
                        if (!Images.TryGetValue(e.ColumnIndex, out var image))
                        {
                            image = null;
                        }

                        var text = DataGridView.Columns[e.ColumnIndex].HeaderText;
                        var font = DataGridView.Columns[e.ColumnIndex].HeaderCell.Style.Font;

                        PaintBottom(e.Graphics, info, botRect, e.ColumnIndex, fmt, columnHeaderBackBrush, columnHeaderForeBrush, font, image,
                            text, null);
                    }
                }
            }

            // Draws a 2-pixel blue drop marker on the target header: on its left edge when the
            // dragged column comes from the right, on its right edge when it comes from the left.
            // This matches where SwapDisplayIndices puts it.
            if (movingColumn != null && movingColumn.CurrentTargetColumn.Index == e.ColumnIndex)
            {
                if (movingColumn.Column.DisplayIndex > DataGridView.Columns[e.ColumnIndex].DisplayIndex)
                {
                    e.Graphics.FillRectangle(Brushes.Blue, e.CellBounds.X, e.ClipBounds.Y, 2, e.CellBounds.Height);
                }
                else if (movingColumn.Column.DisplayIndex < DataGridView.Columns[e.ColumnIndex].DisplayIndex)
                {
                    e.Graphics.FillRectangle(Brushes.Blue, e.CellBounds.X + e.CellBounds.Width - 2, e.ClipBounds.Y, 2, e.CellBounds.Height);
                }
            }

            // Stops the grid's default header drawing from painting over the custom bands.
            e.Handled = true;
        }

        /// <summary>
        /// Overridable hook; the base version hands the drawing to the painter with this grid.
        /// </summary>
        protected virtual void PaintTop(Graphics graphics, IMergedHeadersInfo info, Rectangle rect, int columnIndex, StringFormat fmt, Brush backgroundBrush, Brush textBrush,
            Font font, Image img, string text)
        {
            dgvHeaderPainter.PaintTop(DataGridView, graphics, info, rect, columnIndex, fmt, backgroundBrush, textBrush, font, img, text);
        }

        /// <summary>
        /// Overridable hook; sortOrder is passed through to the painter unchanged.
        /// </summary>
        protected virtual void PaintBottom(Graphics graphics, IMergedHeadersInfo info, Rectangle rect, int columnIndex, StringFormat fmt, Brush backgroundBrush, Brush textBrush,
            Font font, Image img, string? text, SortOrder? sortOrder)
        {
            dgvHeaderPainter.PaintBottom(DataGridView, graphics, info, rect, columnIndex, fmt, backgroundBrush, textBrush, font, img, text, sortOrder);
        }

        /// <summary>
        /// The span comes from column Index values, not display order. Example: Index 2 to Index 5
        /// gives span 4. A last column before the first gives a span of zero or less, which matches
        /// no column.
        /// </summary>
        public MergeInfo Add(DataGridViewColumn firstColumn, DataGridViewColumn lastColumn, string? text,
            DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleCenter, Image? image = null, bool fixedColumnOrder = false)
        {
            return Add(firstColumn.Index, lastColumn.Index - firstColumn.Index + 1, text, alignment: alignment, image: image, fixedColumnOrder: fixedColumnOrder);
        }

        /// <summary>
        /// The group takes the current TopHeight. Overlaps with existing groups are not checked,
        /// and the group is added at the end of the list, so earlier groups win on shared columns.
        /// </summary>
        public MergeInfo Add(int col, int span, string text, DataGridViewContentAlignment alignment = DataGridViewContentAlignment.MiddleCenter,
            Image? image = null, bool fixedColumnOrder = false)
        {
            var info = new MergeInfo(this, col, span, text, TopHeight) { Alignment = alignment, FixedColumnOrder = fixedColumnOrder };
            if (image != null)
            {
                info.Image = image;
            }

            MergeInfos.Add(info);
            return info;
        }

        /// <summary>
        /// One group: an inclusive range of column Index values with the caption, image, font and
        /// alignment of its top band. Its geometry is read from the owning grid.
        /// </summary>
        public class MergeInfo : IMergedHeadersInfo
        {
            private readonly DgvMergedHeaders parentMergedHeaders;
            private string mText;
            private Image mImage;
            private Font mFont;

            public int ColumnStartIndex { get; set; }
            public int ColumnSpan { get; set; }
            /// <summary>
            /// Inclusive end. Example: start 2 with span 3 gives 4.
            /// </summary>
            public int ColumnEndIndex => ColumnStartIndex + ColumnSpan - 1;

            /// <summary>
            /// Yields columns in Index order and stops at the first index past the grid's column
            /// count.
            /// </summary>
            public IEnumerable<DataGridViewColumn> GetColumns()
            {
                for (var index = ColumnStartIndex; index < ColumnStartIndex + ColumnSpan; index++)
                {
                    var col = index < Parent.ColumnCount ? Parent.Columns[index] : null;
                    if (col == null) yield break;
                    yield return col;
                }
            }

            /// <summary>
            /// Each setter repaints the group's headers only on a real change: Text by string
            /// equality, Image and Font by reference.
            /// </summary>
            public string Text { get => mText; set { if (mText != value) { mText = value; Invalidate(); } } }
            public Image Image { get => mImage; set { if (!ReferenceEquals(mImage, value)) { mImage = value; Invalidate(); } } }
            public Font Font { get => mFont; set { if (!ReferenceEquals(mFont, value)) { mFont = value; Invalidate(); } } }
            public int TopHeight { get; set; }
            /// <summary>
            /// Derived from the grid's current header height minus this group's own TopHeight.
            /// </summary>
            public int BottomHeight => Parent.ColumnHeadersHeight - TopHeight;
            public DataGridViewContentAlignment Alignment { get; set; }

            public bool FixedColumnOrder { get; set; }

            /// <summary>
            /// Every index in the range is passed to InvalidateCell here, so the range is expected
            /// to refer to existing columns when the group is created.
            /// </summary>
            public MergeInfo(DgvMergedHeaders parent, int colStartIndex, int colSpan, string text, int topHeight)
            {
                parentMergedHeaders = parent;
                this.ColumnStartIndex = colStartIndex;
                this.ColumnSpan = colSpan;
                mText = text;
                this.TopHeight = topHeight;
                Alignment = DataGridViewContentAlignment.MiddleCenter;
                FixedColumnOrder = false;
                Invalidate();
            }

            protected internal DataGridView Parent
            {
                get { return parentMergedHeaders.DataGridView; }
            }

            public int GetTotalWidth(bool includeHiddenColumns, bool includeNotDisplayed)
            {
                return DgvMergeUtils.GetTotalWidth(Parent, ColumnStartIndex, ColumnSpan, includeHiddenColumns, includeNotDisplayed);
            }

            /// <summary>
            /// Sums widths of the given columns, leaving out hidden or not-displayed ones unless
            /// the flags include them.
            /// </summary>
            public int GetTotalWidth(IEnumerable<DataGridViewColumn> cols, bool includeHiddenColumns, bool includeNotDisplayed)
            {
                return cols.Where(c => (includeHiddenColumns || c.Visible) && (includeNotDisplayed || c.Displayed)).Sum(c => c.Width);
            }

            public int GetDisplayedWidth(bool includeHiddenColumns)
            {
                return DgvMergeUtils.GetDisplayedWidth(Parent, ColumnStartIndex, ColumnSpan, includeHiddenColumns);
            }

            /// <summary>
            /// Throws InvalidOperationException when every column in the range is hidden.
            /// </summary>
            public int FirstVisibleColumn { get { return DgvMergeUtils.GetFirstVisibleColumn(Parent, ColumnStartIndex, ColumnSpan) ?? throw new InvalidOperationException("keine sichtbare Spalte im Spaltenbereich enthalten"); } }
            public int LastVisibleColumn { get { return DgvMergeUtils.GetLastVisibleColumn(Parent, ColumnStartIndex, ColumnSpan) ?? throw new InvalidOperationException("keine sichtbare Spalte im Spaltenbereich enthalten"); } }

            /// <summary>
            /// Finds the screen x of the group's first column in display order. If that column is
            /// partly scrolled out of view, its display rectangle is narrower than the column. In
            /// that case the left edge is found by subtracting the summed widths from the last
            /// column's right edge. With no matching columns, indexing the empty array throws.
            /// </summary>
            public int GetLeft(bool includeHiddenColumns)
            {
                ImmutableArray<DataGridViewColumn> cols = GetColumns().Where(c => includeHiddenColumns || c.Visible).OrderBy(c => c.DisplayIndex).ToImmutableArray();

                int firstIndex = cols[0].Index;
                Rectangle rect = this.Parent.GetCellDisplayRectangle(firstIndex, -1, false);
                if (rect.Width != this.Parent.Columns[firstIndex].Width)
                {
                    int lastIndex = cols[cols.Length - 1].Index;
                    Rectangle rectEnd = this.Parent.GetCellDisplayRectangle(lastIndex, -1, false);
                    return rectEnd.Right - GetTotalWidth(cols, true, true);
                }
                return rect.Left;
            }

            /// <summary>
            /// Builds flags for one column: Yes when it lies in the range, plus Visible, First and
            /// Last variants from its position and visibility.
            /// </summary>
            [CanBeNull]
            public MergedHeaderStates GetMergeStatus([NotNull] DataGridView dgv, int index)
            {
                if (dgv == null)
                {
                    throw new ArgumentNullException(nameof(dgv));
                }

                MergedHeaderStates status = MergedHeaderStates.No;
                if (ColumnStartIndex <= index && ColumnEndIndex >= index)
                {
                    status = MergedHeaderStates.Yes;
                    if (dgv.Columns[index].Visible)
                    {
                        status |= MergedHeaderStates.YesVisible;
                    }

                    if (index == ColumnStartIndex)
                    {
                        status |= MergedHeaderStates.First;
                        if (dgv.Columns[index].Visible)
                        {
                            status |= MergedHeaderStates.FirstVisible;
                        }
                    }

                    if (index == ColumnEndIndex)
                    {
                        status |= MergedHeaderStates.Last;
                        if (dgv.Columns[index].Visible)
                        {
                            status |= MergedHeaderStates.LastVisible;
                        }
                    }

                    //allgemeine prüfung, ob erste / letzte sichtbare Spalte im Merge-Bereich
                    if (dgv.Columns[index].Visible)
                    {
                        // A visible column also counts as first visible when every column to its
                        // left inside the group is hidden. Example: group 2..5 with column 2
                        // hidden makes column 3 FirstVisible.
                        if ((status & MergedHeaderStates.FirstVisible) == 0)
                        {
                            //ist die akt. Spalte die erste sichtbare? -> wenn links in Columns keine sichtbare sind
                            bool isFirstVisible = true;
                            for (int i = index - 1; i >= this.ColumnStartIndex; --i)
                            {
                                if (dgv.Columns[i].Visible)
                                {
                                    isFirstVisible = false;
                                }
                            }
                            if (isFirstVisible)
                            {
                                status |= MergedHeaderStates.FirstVisible;
                            }
                        }

                        // Same rule toward the right: the column is last visible when every group
                        // column after it is hidden.
                        if ((status & MergedHeaderStates.LastVisible) == 0)
                        {
                            //ist die akt. Spalte die letzte sichtbare? -> wenn rechts in Columns keine sichtbare sind
                            bool isLastVisible = true;
                            for (int i = index + 1; i <= this.ColumnEndIndex; ++i)
                            {
                                if (dgv.Columns[i].Visible)
                                {
                                    isLastVisible = false;
                                }
                            }
                            if (isLastVisible)
                            {
                                status |= MergedHeaderStates.LastVisible;
                            }
                        }
                    }
                }
                return status;
            }

            /// <summary>
            /// The plain header cell, used when an unmerged column is painted over its full height.
            /// </summary>
            public Rectangle GetFullRectangle(int index)
            {
                return this.Parent.GetCellDisplayRectangle(index, -1, false);
            }

            /// <summary>
            /// Spans the whole group from GetLeft across the summed widths of its columns, starting
            /// at the top of the cell and TopHeight pixels tall.
            /// </summary>
            public Rectangle GetTopRectangle(int index, bool includeHiddenColumns)
            {
                Rectangle topRect = this.Parent.GetCellDisplayRectangle(index, -1, false);
                return new Rectangle(this.GetLeft(includeHiddenColumns), topRect.Top, this.GetTotalWidth(includeHiddenColumns, true), this.TopHeight);
            }

            /// <summary>
            /// The part of this column below TopHeight. When the column is partly scrolled out of
            /// view, the left edge is moved to where the unclipped column would start, and the
            /// width stays that of the visible part.
            /// </summary>
            public Rectangle GetBottomRectangle(int index)
            {
                Rectangle topRect = this.Parent.GetCellDisplayRectangle(index, -1, false);
                int left = topRect.Left;
                if (topRect.Width != this.Parent.Columns[index].Width)
                {
                    left = topRect.Right - this.Parent.Columns[index].Width;
                }

                return new Rectangle(left, topRect.Top + this.TopHeight, topRect.Width, this.BottomHeight);
            }

            /// <summary>
            /// Repaints the header cell of each column in the range, so a change to the group
            /// caption shows in every cell the top band crosses.
            /// </summary>
            public void Invalidate()
            {
                for (int i = this.ColumnStartIndex; i <= this.ColumnEndIndex; ++i)
                {
                    this.parentMergedHeaders.DataGridView.InvalidateCell(i, -1);
                }
            }
        }
    }
}
