/*
 * Draws the cells of a DataTable on a Panel as a grid of text, images or positioned controls, and
 * sizes the panel to fit them when AutoSize is on. Setting Data subscribes to the table's change
 * events. Those events, and changes to spacing, header or drawing flags, all go through
 * ResizeForAutoSize, which sets recalc, reapplies the bounds and invalidates. GetAutoSize measures
 * every cell into colSize and rowSize and adds padding and spacing. OnPaint turns the same
 * dictionaries into running x and y offsets and draws each cell there. Row index -1 stands for the
 * header row, whose cells are the column captions.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace Utilities.Components
{
    public class DataTableViewer : Panel
    {
        private DataTable mData;
        
        [System.ComponentModel.Browsable(false)]
        public DataTable Data
        {
            get { return mData; }
            set 
            { 
                // Assigning the table that is already set does nothing. Otherwise the handlers
                // move from the old table to the new one, so edits to a replaced table no longer
                // trigger layout here.
                if(mData != value)
                {
                    if(mData != null)
                    {
                        mData.ColumnChanged -= OnColumnChanged;
                        mData.RowChanged -= OnRowChanged;
                        // RowDeleted shares the RowChanged handler because both only ask for a
                        // relayout.
                        mData.RowDeleted -= OnRowChanged;
                        mData.TableCleared -= OnTableCleared;
                        mData.TableNewRow -= OnTableNewRow;
                    }
                    mData = value;
                    if (mData != null)
                    {
                        mData.ColumnChanged += OnColumnChanged;
                        mData.RowChanged += OnRowChanged;
                        mData.RowDeleted += OnRowChanged;
                        mData.TableCleared += OnTableCleared;
                        mData.TableNewRow += OnTableNewRow;
                    }
                    ResizeForAutoSize();
                }
            }
        }

        /// <summary>
        /// Each table event handler ignores its event args and only requests a new measurement and
        /// a repaint.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            ResizeForAutoSize();
        }

        private void OnTableCleared(object sender, DataTableClearEventArgs e)
        {
            ResizeForAutoSize();
        }

        private void OnRowChanged(object sender, DataRowChangeEventArgs e)
        {
            ResizeForAutoSize();
        }

        private void OnColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            ResizeForAutoSize();
        }

        /// <summary>
        /// Detaches from the table's events so the table no longer holds delegates pointing at this
        /// disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && mData != null)
            {
                mData.ColumnChanged -= OnColumnChanged;
                mData.RowChanged -= OnRowChanged;
                mData.RowDeleted -= OnRowChanged;
                mData.TableCleared -= OnTableCleared;
                mData.TableNewRow -= OnTableNewRow;
            }
            base.Dispose(disposing);
        }

        private bool mDisableDrawing;
        /// <summary>
        /// While true, ResizeForAutoSize and OnPaint return at once. Setting it back to false
        /// forces one relayout, so many table edits can be batched and applied together.
        /// </summary>
        public bool DisableDrawing 
        { 
            get => this.mDisableDrawing; 
            set 
            { 
                mDisableDrawing = value;
                if (!mDisableDrawing)
                    ResizeForAutoSize();
            } 
        }

        /// <summary>
        /// Vertical gap in pixels between consecutive rows. ColumnSpacing does the same
        /// horizontally, and both count only gaps between items, not at the outer edges.
        /// </summary>
        private int mRowSpacing = 5;
        public int RowSpacing
        {
            get => mRowSpacing;
            set
            {
                if (mRowSpacing != value)
                {
                    mRowSpacing = value;
                    ResizeForAutoSize();
                }
            }
        }

        private int mColumnSpacing = 10;
        public int ColumnSpacing
        {
            get => mColumnSpacing;
            set 
            { 
                if (mColumnSpacing != value)
                {
                    mColumnSpacing = value;
                    ResizeForAutoSize();
                }
            }
        }

        /// <summary>
        /// Returns the cell at row and col, or the column Caption when row is -1. It returns
        /// defaultValue when there is no table, an index is past the end, or the row is deleted.
        /// </summary>
        public object GetValue(int row ,int col, object defaultValue)
        {
            if (mData == null)
                return defaultValue;
            if (col >= mData.Columns.Count)
                return defaultValue;
            if (row >= mData.Rows.Count)
                return defaultValue;
            if (row == -1)
                return mData.Columns[col].Caption;
            // Deleted rows stay in Rows until changes are accepted, and reading their current
            // values throws, so they yield defaultValue instead.
            if (mData.Rows[row].RowState == DataRowState.Deleted)
                return defaultValue;
            return mData.Rows[row][col];
        }

        /// <summary>
        /// When true, measuring and painting start at row -1, so the captions appear above the data
        /// in the bold header font.
        /// </summary>
        private bool mShowHeaderRow;
        public bool ShowHeaderRow
        {
            get { return mShowHeaderRow; }
            set 
            {
                if(mShowHeaderRow != value)
                {
                    mShowHeaderRow = value;
                    ResizeForAutoSize();
                }
            }
        }

        /// <summary>
        /// When true, only the font changes: cells of column 0 are drawn bold. No extra column is
        /// added.
        /// </summary>
        private bool mShowHeaderCol;
        public bool ShowHeaderCol
        {
            get { return mShowHeaderCol; }
            set
            {
                if(mShowHeaderCol != value)
                {
                    mShowHeaderCol = value;
                    ResizeForAutoSize();
                }
            }
        }

        /// <summary>
        /// Set by ResizeForAutoSize and cleared by GetAutoSize. OnPaint measures again only while
        /// it is set, and otherwise reuses colSize and rowSize.
        /// </summary>
        private bool recalc = true;
        /// <summary>
        /// colSize holds the widest content per column index, and rowSize the tallest content per
        /// row index, with -1 for the header row.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, int> colSize;
        private System.Collections.Generic.Dictionary<int, int> rowSize;

        public DataTableViewer()
        {
            this.Padding = new System.Windows.Forms.Padding(7);
            // Assigned through the property, so the default empty table is subscribed like any
            // other table.
            this.Data = new DataTable() { Locale = System.Globalization.CultureInfo.CurrentCulture };
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        private void ResizeForAutoSize()
        {
            if (DisableDrawing)
                return;

            recalc = true;
            // With AutoSize on, this goes through the SetBoundsCore override below, which replaces
            // the current size with the measured one.
            if (this.AutoSize) 
                // ensure geometry see https://stackoverflow.com/questions/20654360/custom-control-not-resizing-when-autosize-set-to-true changes
                this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, System.Windows.Forms.BoundsSpecified.Size);
            this.Invalidate();
        }

        private System.Drawing.Size GetAutoSize()
        {
            recalc = false;

            // Without a table, the preferred size is just the padding.
            if (this.Data == null)
                return new System.Drawing.Size(this.Padding.Left+this.Padding.Right,this.Padding.Top+this.Padding.Bottom);

            int loop_from_row = this.ShowHeaderRow ? -1:0;

            using (var gfx = this.CreateGraphics())
            {   
                using (Font header = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | System.Drawing.FontStyle.Bold, this.Font.Unit))            
                {
                    colSize = new System.Collections.Generic.Dictionary<int, int>();
                    // Keys run one past the last index, so every column or row the loops below
                    // reach already has an entry starting at zero.
                    for (int c = 0;c <= this.Data.Columns.Count;++c)
                        colSize[c] = 0;

                    rowSize = new System.Collections.Generic.Dictionary<int, int>();
                    if (ShowHeaderRow)
                        rowSize[-1] = 0;

                    for (int r = 0; r <= this.Data.Rows.Count; ++r)
                        rowSize[r] = 0;

                    for (int c = 0; c < this.Data.Columns.Count && c<colSize.Count; ++c)
                    {
                        for (int r = loop_from_row; r < this.Data.Rows.Count && r<rowSize.Count; ++r)
                        {
                            var content = GetValue(r, c, string.Empty);

                            // Null and DBNull cells add no size. A row or column with only such
                            // cells keeps size zero but still gets its spacing.
                            if (content == null || DBNull.Value.Equals(content))
                                continue;
                            Size itemSize;

                            // Images and controls report their own size. Every other value is
                            // measured as its ToString text.
                            if (content is Image img)
                                itemSize = img.Size;
                            else
                            if (content is Control ctrl)
                                itemSize = ctrl.Size;
                            else
                            {
                                var text = content.ToString();

                                // Since && binds tighter than ||, this reads (ShowHeaderCol && c
                                // == 0) || r == -1, meaning the first column when enabled, or any
                                // header-row cell.
                                bool showingMarked = ShowHeaderCol && c == 0 || r == -1;

                                itemSize = gfx.MeasureString(text, showingMarked ? header : this.Font).ToSize();
                            }

                            if (rowSize[r] < itemSize.Height)
                                rowSize[r] = itemSize.Height;
                            if (colSize[c] < itemSize.Width)
                                colSize[c] = itemSize.Width;
                        }
                    }
                }
                
                // The spacing terms count gaps between items. For example, columns 80, 40 and 60
                // wide with ColumnSpacing 10 and Padding 7 give 7+7 + 2*10 + 180 = 214. With the
                // header row shown, Rows.Count gaps separate Rows.Count+1 lines.
                Size result = new Size(this.Padding.Left + this.Padding.Right + (Data.Columns.Count-1) * ColumnSpacing,
                                       this.Padding.Top + this.Padding.Bottom + (Data.Rows.Count-1 + (ShowHeaderRow ? 1 : 0)) * RowSpacing);

                for (int c = 0; c < this.Data.Columns.Count && c < colSize.Count; ++c)
                    result.Width += colSize[c];

                for (int r = loop_from_row; r < this.Data.Rows.Count && r < rowSize.Count; ++r)
                    result.Height += rowSize[r];

                return result;
            }
        }

        /// <summary>
        /// Paints from the cached sizes and measures first if recalc is set. GetAutoSize fills
        /// colSize and rowSize as a side effect and its return value is unused here.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            if (e == null)
                return;
            if (this.Data == null)
                return;
            if (DisableDrawing)
                return;
            if (recalc)
                GetAutoSize();
            if (colSize == null || rowSize == null)
                return;
            

            Graphics gfx = e.Graphics;

            int loop_from_row = this.ShowHeaderRow ? -1 : 0;

            using (Font header = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style | System.Drawing.FontStyle.Bold, this.Font.Unit))
            {
                // x_position[c] is the left edge of column c, a running sum of widths plus
                // spacing. With Padding 7, widths 80 and 40 and spacing 10, the edges are 7, 97
                // and 147.
                int x = this.Padding.Left;
                System.Collections.Generic.Dictionary<int, int> x_position = new System.Collections.Generic.Dictionary<int, int>();
                x_position[0] = x;
                for (int c = 0; c < this.Data.Columns.Count && c < colSize.Count; ++c)
                {
                    x += colSize[c] + ColumnSpacing;
                    x_position[c + 1] = x;
                }
                int y = this.Padding.Top;
                System.Collections.Generic.Dictionary<int, int> y_position = new System.Collections.Generic.Dictionary<int, int>();
                // The first key is loop_from_row, so the header row takes the top offset and data
                // row 0 starts below it.
                y_position[loop_from_row] = y;
                for (int r = loop_from_row; r < this.Data.Rows.Count && r < rowSize.Count; ++r)
                {
                    y += rowSize[r] + RowSpacing;
                    y_position[r + 1] = y;
                }

                using (var brush = new SolidBrush(this.ForeColor))
                {
                    for (int c = 0; c < this.Data.Columns.Count && c < x_position.Count; ++c)
                    {
                        for (int r = loop_from_row; r < this.Data.Rows.Count && r < y_position.Count; ++r)
                        {
                            var content = GetValue(r, c, string.Empty);

                            if (content == null || DBNull.Value.Equals(content))
                                continue;

                            if (content is Image img)
                                gfx.DrawImage(img, x_position[c], y_position[r]);
                            else
                            if (content is Control ctrl)
                                ctrl.Location = new Point(x_position[c], y_position[r]);
                            else
                            {
                                var text = content.ToString();
                                bool showingMarked = ShowHeaderCol && c == 0 || r == -1;
                                gfx.DrawString(text,showingMarked ? header : this.Font,brush, x_position[c],y_position[r]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignores proposedSize and always returns the measured content size, which AutoSize layout
        /// uses.
        /// </summary>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
        {
            return GetAutoSize();
        }

        /// <summary>
        /// While AutoSize is on and the width or height is being set, the requested size is
        /// replaced with the measured content size, so outside code cannot resize the control away
        /// from its content. Position changes pass through unchanged.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // https://stackoverflow.com/questions/27311120/how-to-make-an-autosized-winforms-control-not-resize
            if (AutoSize && (specified & BoundsSpecified.Size) != 0) // autosize that wants a different dimension? ignore it
            {
                var size = GetAutoSize();
                width = size.Width;
                height = size.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
    }
}
