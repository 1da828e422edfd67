/*
 * Builds a new Excel workbook with one worksheet and writes text, numbers, dates and time spans
 * into cells, addressed by a zero-based column index and a one-based row number. Each constructor
 * creates the package and calls Init, which sets up the workbook, the first sheet and a fixed
 * stylesheet whose cell-format positions match the Style* constants. Every insert method goes
 * through InsertCellInWorksheet, which finds or creates the row and cell in sorted order and can
 * widen the column. Text goes into the shared string table and the cell stores only its index
 * there. Dispose or Save writes the package.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using log4net;
using System.IO;
using System.Reflection;
using Color = System.Drawing.Color;
using System.Diagnostics.CodeAnalysis;
using Utilities.Collections;

namespace Utilities.Data
{
    /// <summary>
    /// Common operations on the Open XML Excel Document
    /// </summary>
    public class OpenXmlExcelDocument : IDisposable
    {
        /// <summary>
        /// Column letters for indices 0..675, built on first use and then reused; an index outside
        /// that range makes the list indexer throw.
        /// </summary>
        private List<string> mColumnNames;
        /// <summary>
        /// Cached on first read so every text cell uses the same shared string table.
        /// </summary>
        private SharedStringTablePart mSharedStringTablePart;
        /// <summary>
        /// Set by Init to the sheet created there; every insert and merge writes to this sheet.
        /// </summary>
        private WorksheetPart mWorksheetPart;

        private List<string> ColumnNames
        {
            get
            {
                if (mColumnNames == null)
                {
                    mColumnNames = new List<string>();
                    // Builds 26 * 26 = 676 names: single letters first, then two-letter names.
                    for (int i = 0; i < ("ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length * "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length); i++)
                    {
                        if (i < "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length)
                        {
                            mColumnNames.Add("ABCDEFGHIJKLMNOPQRSTUVWXYZ"[i].ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            // The first letter is (i / 26) - 1 and the second is i % 26, so i = 26
                            // gives "AA", i = 52 gives "BA" and i = 675 gives "YZ".
                            mColumnNames.Add(
                                "ABCDEFGHIJKLMNOPQRSTUVWXYZ"[(i / "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length) - 1].ToString(CultureInfo.InvariantCulture) +
                                "ABCDEFGHIJKLMNOPQRSTUVWXYZ"[i % "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length].ToString(CultureInfo.InvariantCulture));
                        }
                    }
                    // Logs the whole list once, only when debug logging is on.
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(string.Join(", ", mColumnNames.ToArray()));
                    }
                }
                return mColumnNames;
            }
        }

        /// <summary>
        /// The actual Excel document
        /// </summary>
        public SpreadsheetDocument Document { get; set; }

        /// <summary>
        /// Gets the container for the string names in the Excel document
        /// </summary>
        public SharedStringTablePart SharedStringTablePart
        {
            get
            {
                if (mSharedStringTablePart == null)
                {
                    if (Document.WorkbookPart == null)
                        throw new MemberNotInitializedException(@"spreadSheet.WorkbookPart");
                    // Reuses a shared string table that already exists in the workbook; otherwise
                    // adds one, so the workbook never gets a second table.
                    if (Document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().Any())
                    {
                        mSharedStringTablePart = Document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().First();
                    }
                    else
                    {
                        mSharedStringTablePart = Document.WorkbookPart.AddNewPart<SharedStringTablePart>();
                    }
                }
                return mSharedStringTablePart;
            }
        }

        /// <summary>
        /// The worksheetpath to work on
        /// </summary>
        public WorksheetPart WorksheetPart
        {
            get
            {
                if (Document.WorkbookPart == null)
                    throw new MemberNotInitializedException(@"Document.WorkbookPart");
                // Only adds a worksheet here if Init has not already set one.
                if (mWorksheetPart == null)
                {
                    mWorksheetPart = InsertWorksheet(Document.WorkbookPart);
                }
                return mWorksheetPart;
            }
        }

        /// <summary>
        /// Assigned in Init; AddStyle appends to its stylesheet.
        /// </summary>
        public WorkbookStylesPart WorkbookStylesPart { get; private set; }

        /// <summary>
        /// Each value is a position in the CellFormats list built in Init and is written directly
        /// into Cell.StyleIndex, so reordering those formats changes what these constants mean.
        /// </summary>
        public const int StyleDateTimeIndex = 1;
        public const int StyleDecimalIndex = 2;
        public const int StyleHeadingIndex = 3;
        public const int StyleTimeSpanIndex = 4;
        public const int StyleTimeSpanWithSecondsIndex = 5;
        public const int StyleWrappedText = 6;
        public const int StyleWrappedHeadingIndex = 7;

        /// <summary>
        /// Constructor for creating new file, save as copy to stream
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="sheetName"></param>
        public OpenXmlExcelDocument(string filename, string sheetName)
        {
            // Create a spreadSheet document by supplying the filepath.
            Document = SpreadsheetDocument.Create(filename, SpreadsheetDocumentType.Workbook, false);
            // The package is created with auto-save off, so Dispose or Save must write it.
            Init(sheetName);
        }
        public OpenXmlExcelDocument(Stream stream, string sheetName)
        {
            Document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook, false);
            // Same setup as the file constructor, but the package is written to the caller's
            // stream.
            Init(sheetName);
        }
        /// <summary>
        /// Tells nullable analysis that mWorksheetPart is set once Init returns.
        /// </summary>
        [MemberNotNull(nameof(mWorksheetPart))]
        protected void Init(string sheetName)
        {
            // Add a new Core File Properties part to the document
            Document.AddCoreFilePropertiesPart();

            // Add a WorkbookPart to the document. 
            WorkbookPart workbookpart = Document.AddWorkbookPart();
            workbookpart.Workbook = new Workbook();
            // The Sheets element must exist before InsertWorksheet runs, because that method
            // throws when it finds none.
            workbookpart.Workbook.AppendChild(new Sheets());

            // The requested name is replaced with "Sheet" plus the sheet id when it is missing or
            // already taken.
            mWorksheetPart = InsertWorksheet(workbookpart, sheetName);

            workbookpart.Workbook.Save();

            // The styles part is added after the sheet exists; AddStyle throws until this property
            // is set.
            WorkbookStylesPart = workbookpart.AddNewPart<WorkbookStylesPart>();
            var styles = WorkbookStylesPart;
            // Font 1 is blue; fills 0 and 1 are the two standard leading fills, and fill 2 (light
            // gray) is the one the heading formats use. Custom number formats 166 and 167 put
            // hours in brackets so totals over 24 hours are shown. Formats 1 and 2 use built-in
            // number formats 14 (date) and 4 (decimal with separators).
            styles.Stylesheet = new Stylesheet
            {
                Fonts = new Fonts(
                    new Font(),
                    CreateFont(color: Color.Blue)
                    ),
                Fills = new Fills(
                    new Fill(new PatternFill() { PatternType = PatternValues.None }),
                    new Fill(new PatternFill() { PatternType = PatternValues.Gray125 }),
                    CreateFill(Color.LightGray),
                    CreateFill(Color.Yellow),
                    CreateFill(Color.Red)
                ),
                Borders = new Borders(new Border()),
                CellStyleFormats = new CellStyleFormats(new CellFormat()),
                NumberingFormats = new NumberingFormats(
                    new NumberingFormat() { NumberFormatId = 166, FormatCode = "[hh]:mm" },
                    new NumberingFormat() { NumberFormatId = 167, FormatCode = "[hh]:mm:ss" }
                    ),
                CellFormats = new CellFormats(
                    /* index 0 */
                    new CellFormat(new Alignment() { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top }),
                    /* index 1, StyleDateTimeIndex */
                    new CellFormat(new Alignment() { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = false }) { NumberFormatId = 14, ApplyNumberFormat = true },
                    /* index 2, StyleDecimalIndex */
                    new CellFormat(new Alignment() { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = false }) { NumberFormatId = 4, ApplyNumberFormat = true },
                    /* index 3, StyleHeadingIndex */
                    new CellFormat(new Alignment() { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Center, WrapText = false }) { FillId = 2, ApplyFill = true, FontId = 0, ApplyFont = true },
                    /* index 4, StyleTimeSpanIndex */
                    new CellFormat(new Alignment() { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = false }) { NumberFormatId = 166, ApplyNumberFormat = true },
                    /* index 5, StyleTimeSpanWithSecondsIndex */
                    new CellFormat(new Alignment() { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Top, WrapText = false }) { NumberFormatId = 167, ApplyNumberFormat = true },
                    /* index 6, StyleWrappedText */
                    new CellFormat(new Alignment() { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Top, WrapText = true }),
                    /* index 7, StyleWrappedHeadingIndex */
                    new CellFormat(new Alignment() { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Center, WrapText = true }) { FillId = 2, ApplyFill = true, FontId = 0, ApplyFont = true }
                )
            };
        }

        protected Fill CreateFill(Color color)
        {
            // A solid fill uses the same colour for foreground and background, written as eight
            // hex ARGB digits; Color.Red, for example, becomes "FFFF0000".
            return new Fill(new PatternFill(new ForegroundColor() { Rgb = color.ToArgb().ToString("X8", CultureInfo.InvariantCulture) }, new BackgroundColor() { Rgb = color.ToArgb().ToString("X8", CultureInfo.InvariantCulture) }) { PatternType = PatternValues.Solid });
        }

        /// <summary>
        /// Adds size, colour and name elements only when those values are supplied, so CreateFont()
        /// with no arguments gives an empty Font.
        /// </summary>
        protected Font CreateFont(OptionalValueStruct<int> size = default, OptionalValueStruct<Color> color = default, OptionalValueStruct<string> name = default)
        {
            Font result = new Font();
            if (size.HasValue)
            {
                result.Append(new FontSize { Val = size.Value });
            }
            if (color.HasValue)
            {
                result.Append(new DocumentFormat.OpenXml.Spreadsheet.Color { Rgb = color.Value.ToArgb().ToString("X8", CultureInfo.InvariantCulture) });
            }
            if (name.HasValue)
            {
                result.Append(new FontName { Val = name.Value });
            }
            return result;
        }

        /// <summary>
        /// Appends a new cell format with the given number format id and optional alignment, and
        /// returns its index for use as a cell StyleIndex. With the eight formats from Init, the
        /// first call returns 8.
        /// </summary>
        public int AddStyle(int numberFormatId, Alignment alignment)
        {
            if (WorkbookStylesPart == null)
            {
                throw new InvalidOperationException("WorkbookStylesPart is not initialized");
            }

            CellFormat cellFormat = new CellFormat
            {
                NumberFormatId = (uint)numberFormatId,
                ApplyNumberFormat = true,
            };
            if (alignment != null)
            {
                cellFormat.AppendChild(alignment);
            }
            // Returns -1 when the stylesheet has no CellFormats list, and the new format is not
            // stored.
            if (WorkbookStylesPart.Stylesheet.CellFormats is null)
            {
                return -1;
            }
            WorkbookStylesPart.Stylesheet.CellFormats.AppendChild(cellFormat);

            // The new format is the last child, so its index is count - 1.
            return WorkbookStylesPart.Stylesheet.CellFormats.ChildElements.Count - 1;
        }

        #region IDisposable

        /// <summary>
        /// Runs only once, and only from Dispose(true): it saves when auto-save is off, then closes
        /// the package.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed == false && disposing)
            {
                if (Document != null)
                {
                    if (Document.AutoSave == false)
                    {
                        Document.Save();
                    }
                    Document.Dispose();
                }
                isDisposed = true;
            }
        }
        /// <summary>
        /// Set after the first dispose, so a second call does nothing.
        /// </summary>
        private bool isDisposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region insert functions

        /// <summary>
        /// Stores the text in the shared string table and points the cell at it. When autoSize is
        /// true, it can also widen the column to fit the longest line.
        /// </summary>
        public void InsertText(int colIndex, int rowNumber, string text, int? style, bool autoSize)
        {
            if (text == null)
            {
                text = string.Empty;
            }

            // Insert the text into the SharedStringTablePart
            SharedStringTablePart sharedStringPart = SharedStringTablePart;
            // Identical text reuses one table entry, so the index can be shared by many cells.
            int index = InsertSharedStringItem(sharedStringPart, text);

            WorksheetPart part = WorksheetPart;
            if (part == null)
            {
                throw new MemberNotInitializedException(@"WorksheetPart");
            }
            // 1.208pt is a slightly larger standard char width for Calibri
            double? minWidth = text.Split('\n').Max(s => s.Length) * 1.208;
            // The width is the longest line's length times 1.208 and is capped at 255; 300
            // characters would give 362.4, which becomes 255.
            if (minWidth > 255)
            {
                minWidth = 255;
            }

            // Widths under 10 are dropped so short text leaves the column alone; 5 characters give
            // 6.04, which becomes null, while 20 give 24.16.
            if (minWidth < 10)
            {
                minWidth = null;
            }

            // With autoSize off the column width is never changed, whatever the text length.
            if (!autoSize)
            {
                minWidth = null;
            }

            // A null width makes InsertCellInWorksheet skip the column step entirely.
            Cell cell = InsertCellInWorksheet(part, colIndex, (uint)rowNumber, minColumnWidth: minWidth);
            if (cell == null)
            {
                return;
            }

            // A shared-string cell holds the table index as invariant text, not the text itself.
            cell.CellValue = new CellValue(index.ToString(CultureInfo.InvariantCulture));
            cell.DataType = new EnumValue<CellValues>(CellValues.SharedString);
            if (style.HasValue)
            {
                cell.StyleIndex = (uint)style.Value;
            }
            else
            {
                // Multi-line text without an explicit style gets the wrap format so the line
                // breaks show; single-line text keeps the cell's current style.
                if (text.Contains("\n"))
                {
                    cell.StyleIndex = StyleWrappedText;
                }
            }
        }

        /// <summary>
        /// Insert an decimal value into the Excel document
        /// </summary>
        /// <param name="colIndex">The column number starting with 0</param>
        /// <param name="rowNumber">The row number starting with 2. (Since the first row is already filled with the headers of the Excel file</param>
        /// <param name="number"></param>
        public void InsertDecimal(int colIndex, int rowNumber, decimal number)
        {
            WorksheetPart part = WorksheetPart;
            if (part == null)
            {
                throw new MemberNotInitializedException(@"WorksheetPart");
            }
            Cell cell = InsertCellInWorksheet(part, colIndex, (uint)rowNumber);
            if (cell == null)
            {
                return;
            }

            // The value is stored as a number and formatted with the decimal style at index 2.
            cell.CellValue = new CellValue(number);
            cell.DataType = new EnumValue<CellValues>(CellValues.Number);
            cell.StyleIndex = StyleDecimalIndex;
        }
        /// <summary>
        /// Insert an integer value into the Excel document
        /// </summary>
        /// <param name="colIndex">The column number starting with 0</param>
        /// <param name="rowNumber">The row number starting with 2. (Since the first row is already filled with the headers of the Excel file</param>
        /// <param name="number"></param>
        public void InsertInteger(int colIndex, int rowNumber, long number)
        {
            WorksheetPart part = WorksheetPart;
            if (part == null)
            {
                throw new MemberNotInitializedException(@"WorksheetPart");
            }
            Cell cell = InsertCellInWorksheet(part, colIndex, (uint)rowNumber);
            if (cell == null)
            {
                return;
            }

            // Written as invariant digits; no style is set, so an existing cell keeps its old
            // StyleIndex.
            cell.CellValue = new CellValue(number.ToString(CultureInfo.InvariantCulture));
            cell.DataType = new EnumValue<CellValues>(CellValues.Number);
        }

        /// <summary>
        /// Insert an datetime value into the Excel document
        /// </summary>
        /// <param name="colIndex">The column number starting with 0</param>
        /// <param name="rowNumber">The row number starting with 2. (Since the first row is already filled with the headers of the Excel file</param>
        /// <param name="dateValue"></param>
        /// <param name="format"></param>
        public void InsertDateTime(int colIndex, int rowNumber, DateTime dateValue, string format)
        {
            WorksheetPart part = WorksheetPart;
            if (part == null)
            {
                throw new MemberNotInitializedException(@"WorksheetPart");
            }
            Cell cell = InsertCellInWorksheet(part, colIndex, (uint)rowNumber);
            if (cell == null)
            {
                return;
            }

            // Excel stores dates as OLE Automation day counts, so the cell holds a double and the
            // date format at index 1 displays it.
            double excelValue = dateValue.ToOADate();
            cell.CellValue = new CellValue(excelValue.ToString(CultureInfo.InvariantCulture));
            cell.StyleIndex = StyleDateTimeIndex;
        }


        /// <summary>
        /// Insert a timespan value into the Excel document
        /// </summary>
        /// <param name="colIndex">The column number starting with 0</param>
        /// <param name="rowNumber">The row number starting with 2. (Since the first row is already filled with the headers of the Excel file</param>
        /// <param name="timespanValue"></param>
        /// <param name="format"></param>
        public void InsertTimeSpan(int colIndex, int rowNumber, TimeSpan timespanValue, string format)
        {
            WorksheetPart part = WorksheetPart;
            if (part == null)
            {
                throw new MemberNotInitializedException(@"WorksheetPart");
            }
            Cell cell = InsertCellInWorksheet(part, colIndex, (uint)rowNumber);
            if (cell == null)
            {
                return;
            }

            // Time is stored as a fraction of days: 1 hour 30 minutes becomes 0.0625, and 36 hours
            // becomes 1.5, which the bracketed format shows as 36:00.
            double excelValue = timespanValue.TotalDays;
            cell.CellValue = new CellValue(excelValue.ToString(CultureInfo.InvariantCulture));
            // A format such as "hh:mm:ss" selects the format with seconds; null, empty or any
            // format without ":ss" gives hours and minutes only.
            if (!string.IsNullOrEmpty(format) && format.Contains(":ss"))
                cell.StyleIndex = StyleTimeSpanWithSecondsIndex;
            else
                cell.StyleIndex = StyleTimeSpanIndex;
        }

        #endregion

        /// <summary>
        /// Insert shared string item
        /// </summary>
        /// <param name="shareStringPart"></param>
        /// <param name="text"></param>
        private int InsertSharedStringItem(SharedStringTablePart shareStringPart, string text)
        {
            // Creates the table on first use, so an empty part still works.
            if (shareStringPart.SharedStringTable == null)
            {
                shareStringPart.SharedStringTable = new SharedStringTable();
            }

            int i = 0;
            // Linear search by inner text: with entries "a" and "b", the text "b" returns 1.
            foreach (SharedStringItem item in shareStringPart.SharedStringTable.Elements<SharedStringItem>())
            {
                if (item.InnerText == text)
                {
                    return i;
                }

                i++;
            }

            // The text does not exist in the part. Create the SharedStringItem.
            shareStringPart.SharedStringTable.AppendChild(new SharedStringItem(new Text(text)));
            // On no match, i equals the number of entries, which is the index of the item just
            // appended; "c" in the example above returns 2.
            return i;
        }

        /// <summary>
        /// Insert a worksheet with sheetname
        /// </summary>
        /// <param name="workbookPart"></param>
        /// <param name="sheetName"></param>
        private WorksheetPart InsertWorksheet(WorkbookPart workbookPart, OptionalValueStruct<string> sheetName = default(OptionalValueStruct<string>))
        {
            // Add a new worksheetpath part to the workbookPart.
            WorksheetPart newWorksheetPart = workbookPart.AddNewPart<WorksheetPart>();
            // Columns comes before SheetData in the new sheet, so InsertCellInWorksheet can find
            // both and column widths stay in a legal position.
            newWorksheetPart.Worksheet = new Worksheet(new Columns(), new SheetData());
            newWorksheetPart.Worksheet.Save();

            Sheets sheets = workbookPart.Workbook.GetFirstChild<Sheets>();
            if (sheets == null)
                throw new InvalidOperationException("no sheets in workbook found");
            string relationshipiD = workbookPart.GetIdOfPart(newWorksheetPart);

            uint worksheetNumber = 1;
            if (sheets.Elements<Sheet>().Any())
            {
                // The new id is one more than the highest existing id, so ids 1 and 3 give 4; a
                // sheet with no id counts as 0.
                worksheetNumber = sheets.Elements<Sheet>().Max(s => s.SheetId == null ? 0 : s.SheetId.Value) + 1;
            }

            // A missing or duplicate name is replaced with "Sheet" plus the id, so the example
            // above would give "Sheet4".
            if (sheetName.HasValue == false || sheets.Elements<Sheet>().Any(s => s.Name == sheetName.Value))
            {
                sheetName = string.Concat("Sheet", worksheetNumber.ToString());
            }
            // Id is the relationship id that links the sheet entry to its part, not the numeric
            // sheet id.
            Sheet newSheet = new Sheet { Id = relationshipiD, SheetId = worksheetNumber, Name = sheetName.Value };

            // Append the new worksheetpath and associate it with the workbookPart.
            sheets.Append(newSheet);
            workbookPart.Workbook.Save();

            return newWorksheetPart;
        }

        /// <summary>
        /// Used to find where the column letters in a cell reference end and the row digits begin.
        /// </summary>
        private readonly char[] digits = "0123456789".ToArray();

        /// <summary>
        /// Insert a cell into a worksheetpath
        /// </summary>
        private Cell InsertCellInWorksheet(WorksheetPart worksheetPart, int columnIndex, uint rowIndex, double? minColumnWidth = default)
        {
            // Column index 27 with row 5 gives "AB5"; the row number goes in unchanged, so it is
            // one-based.
            string columnName = ColumnNames[columnIndex];
            string cellReference = columnName + rowIndex.ToString(CultureInfo.InvariantCulture);
            Worksheet worksheet = worksheetPart.Worksheet;
            SheetData sheetData = worksheet.GetFirstChild<SheetData>();
            Columns columns = worksheet.GetFirstChild<Columns>();

            // Without SheetData no cell can be made, and callers quietly skip the write when they
            // get null.
            if (sheetData == null)
            {
                return null;
            }

            // check if column exists
            if (minColumnWidth.HasValue && columns != null)
            {
                // Column Min and Max are one-based, hence columnIndex + 1. Only a column entry
                // whose Min equals this column is matched.
                var column = columns.Elements<Column>().FirstOrDefault(c => (c.Min ?? 0) == columnIndex + 1);
                if (column == null)
                {
                    // create new column
                    column = new Column
                    {
                        Min = (uint)(columnIndex + 1),
                        Max = (uint)(columnIndex + 1),
                        Width = minColumnWidth.Value,
                        CustomWidth = true,
                    };
                    // Columns stay sorted by Min: the new entry goes before the first with a
                    // higher Min, or at the end.
                    var frontColumn = columns.Elements<Column>().FirstOrDefault(c => (c.Min != null) && c.Min.Value > column.Min.Value);
                    if (frontColumn != null)
                    {
                        columns.InsertBefore(column, frontColumn);
                    }
                    else
                    {
                        columns.Append(column);
                    }
                }
                else
                {
                    // Width only grows, so a later short value never narrows a column set by a
                    // longer one.
                    if ((column.Width ?? 0) < minColumnWidth.Value)
                    {
                        column.Width = minColumnWidth.Value;
                    }
                }
            }

            // Get the row
            Row row = EnumerableUtils.FirstOrDefault(sheetData.Elements<Row>(), r => (r.RowIndex ?? uint.MaxValue) == rowIndex, () =>
            {
                // The fallback row is built with the requested index.
                Row newRow = new Row { RowIndex = rowIndex };
                Row nextRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value > rowIndex);
                // It goes before the first row with a higher index, keeping rows ascending; with
                // no such row, InsertBefore with a null reference appends it at the end.
                sheetData.InsertBefore(newRow, nextRow);
                return newRow;
            });

            // Check to see if we already have an existing cell for this location
            Cell cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference != null && c.CellReference.Value == cellReference);
            // An existing cell is returned as it is, so the insert methods overwrite its value and
            // type.
            if (cell != null)
            {
                return cell;
            }

            // Insert the new row index in order, since Excel requires.
            Cell refCell = null;
            foreach (Cell c in row.Elements<Cell>())
            {
                string cellRef = c.CellReference?.Value;
                // Takes the letters before the first digit, so "AB12" gives "AB".
                string refColumnName = cellRef == null ? string.Empty : cellRef.Substring(0, cellRef.IndexOfAny(digits));

                string newColumnName = columnName;
                // Pads the shorter name with leading spaces, which sort before letters, so "Z"
                // against "AA" compares " Z" to "AA" and Z comes first, as in Excel's column
                // order.
                if (refColumnName.Length < newColumnName.Length)
                {
                    refColumnName = refColumnName.PadLeft(newColumnName.Length, ' ');
                }
                else if (newColumnName.Length < refColumnName.Length)
                {
                    newColumnName = newColumnName.PadLeft(refColumnName.Length, ' ');
                }

                // Stops at the first cell whose column sorts after the new one; the new cell goes
                // before it.
                if (string.Compare(refColumnName, newColumnName, StringComparison.Ordinal) > 0)
                {
                    refCell = c;
                    break;
                }
            }

            Cell newCell = new Cell
            {
                CellReference = cellReference
            };
            // A null refCell means no later column exists, and the new cell is appended.
            row.InsertBefore(newCell, refCell);

            return newCell;
        }

        /// <summary>
        /// Combine two cells in the workbookpath
        /// </summary>
        /// <param name="cellCol1"></param>
        /// <param name="cellRow1"></param>
        /// <param name="cellCol2"></param>
        /// <param name="cellRow2"></param>
        public void MergeCells(int cellCol1, int cellRow1, int cellCol2, int cellRow2)
        {
            WorksheetPart part = WorksheetPart;
            if (part == null)
            {
                throw new MemberNotInitializedException(@"WorksheetPart");
            }
            Worksheet worksheet = part.Worksheet;

            // Both corner cells are created if missing, so the merge always refers to real cells.
            Cell cell1 = InsertCellInWorksheet(part, cellCol1, (uint)cellRow1);
            Cell cell2 = InsertCellInWorksheet(part, cellCol2, (uint)cellRow2);
            if (cell1 == null || cell2 == null)
            {
                return;
            }

            // Reuses the sheet's MergeCells element if there is one; otherwise creates it once.
            MergeCells mergeCells = worksheet.Elements<MergeCells>().FirstOrDefault();
            if (mergeCells == null)
            {
                mergeCells = new MergeCells();
                // The new element goes right after the first of these types found, checked from
                // CustomSheetView back to SheetData, so it lands after the latest one present.
                if (worksheet.Elements<CustomSheetView>().Any())
                {
                    // CustomSheetView must be after MergeCells
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<CustomSheetView>().First());
                }
                else if (worksheet.Elements<DataConsolidate>().Any())
                {
                    // DataConsolidate must be after MergeCells
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<DataConsolidate>().First());
                }
                else if (worksheet.Elements<SortState>().Any())
                {
                    // SortState must be after MergeCells
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<SortState>().First());
                }
                else if (worksheet.Elements<AutoFilter>().Any())
                {
                    // AutoFilter must be after MergeCells
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<AutoFilter>().First());
                }
                else if (worksheet.Elements<Scenarios>().Any())
                {
                    // Scenarios must be after MergeCells
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<Scenarios>().First());
                }
                else if (worksheet.Elements<ProtectedRanges>().Any())
                {
                    // ProtectedRanges must be after MergeCells
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<ProtectedRanges>().First());
                }
                else if (worksheet.Elements<SheetProtection>().Any())
                {
                    // SheetProtection must be after MergeCells
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetProtection>().First());
                }
                else if (worksheet.Elements<SheetCalculationProperties>().Any())
                {
                    // SheetCalculationProperties must be after MergeCells
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetCalculationProperties>().First());
                }
                else
                {
                    // There is no optional element after Merge Cells; append it to SheetData
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetData>().First());
                }
            }
            // A merge is recorded only when both cells have a reference.
            if (cell1.CellReference == null || cell2.CellReference == null)
            {
                return;
            }

            // The range is "first:second", such as "A1:C1" for columns 0 to 2 in row 1.
            MergeCell mergeCell = new MergeCell
            {
                Reference = new StringValue(cell1.CellReference.Value + ":" + cell2.CellReference.Value)
            };
            mergeCells.Append(mergeCell);
        }

        /// <summary>
        /// Writes the package without closing it; Dispose saves again and then closes.
        /// </summary>
        public void Save()
        {
            Document.Save();
        }

        /// <summary>
        /// Named after the declaring type and used only for the debug dump of column names.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
