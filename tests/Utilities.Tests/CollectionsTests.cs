/*
 * Tests several collection types from Utilities.Collections. Range<int> containment is checked
 * across inclusive, exclusive and unbounded ends. ImmutableTabularData must widen into new tables
 * while leaving the original unchanged. MinMaxDictionary must move its minimum and maximum after
 * removals, and list slices must reject indices outside the slice. Each test builds its own data,
 * so the tests share no state.
 */
using System;
using System.Collections.Generic;
using Utilities.Collections;
using Xunit;

namespace Utilities.Tests
{
    public class CollectionsTests
    {
        /// <summary>
        /// Short aliases keep each InlineData row readable as a bound pattern.
        /// </summary>
        private const BoundType U = BoundType.Unbounded, I = BoundType.Inclusive, E = BoundType.Exclusive;

        /// <summary>
        /// A row gives the outer range as lower type, start, end and upper type, then the inner
        /// range the same way. For example, (5; ..) holds (5; 10): both exclude 5, and the outer
        /// range has no upper end.
        /// </summary>
        [Theory]
        [InlineData(U, 0, 10, I, U, 0, 5, U, false)]   // (..; 10] holds no range unbounded on both sides
        [InlineData(I, 0, 20, U, I, 2, 5, I, true)]    // [0; ..) whatever end it stores
        [InlineData(I, 0, 10, E, I, 2, 5, E, true)]
        [InlineData(E, 0, 0, U, I, 0, 5, I, false)]    // (0; ..) excludes 0
        [InlineData(E, 0, 20, U, I, 2, 5, I, true)]
        [InlineData(E, 5, 5, U, E, 5, 10, E, true)]
        [InlineData(E, 0, 10, E, I, 2, 5, E, true)]
        [InlineData(E, 0, 10, E, E, 2, 5, E, true)]
        [InlineData(E, 0, 10, I, I, 2, 5, I, true)]
        [InlineData(E, 0, 10, I, E, 2, 5, I, true)]
        public void RangeContainsARangeAsItsBoundTypesSay(BoundType lower1, int start1, int end1, BoundType upper1, BoundType lower2, int start2, int end2, BoundType upper2, bool contained)
        {
            var range1 = new Range<int>(start1, end1, Comparer<int>.Default, lower1, upper1);
            var range2 = new Range<int>(start2, end2, Comparer<int>.Default, lower2, upper2);

            Assert.Equal(contained, range1.Contains(range2));
        }

        [Fact]
        public void ImmutableTabularData_WideningKeepsTheCellsOfEarlierRows()
        {
            // Cell positions read column first, then row. SetCellValue and SetRowValues return new
            // tables.
            var table = new ImmutableTabularData(new object[,] { { 1, 2 }, { 3, 4 } });

            // Column 2 does not exist yet, so the table widens to three columns; row 1 gets null
            // in the new column.
            var wider = table.SetCellValue(2, 0, 9);
            Assert.Equal(new object[] { 1, 2, 9, 3, 4, null }, new[] { wider.GetCellValue(0, 0), wider.GetCellValue(1, 0), wider.GetCellValue(2, 0), wider.GetCellValue(0, 1), wider.GetCellValue(1, 1), wider.GetCellValue(2, 1) });
            // The new column's type comes from the value put into it, here an int.
            Assert.Equal(typeof(int), wider.GetColumnType(2));

            // This starts again from the original table. The null at column 2, row 0 shows that
            // the earlier SetCellValue left the original two columns wide.
            var longerRow = table.SetRowValues(1, 5, 6, 7);
            Assert.Equal(new object[] { 1, 2, null, 5, 6, 7 }, new[] { longerRow.GetCellValue(0, 0), longerRow.GetCellValue(1, 0), longerRow.GetCellValue(2, 0), longerRow.GetCellValue(0, 1), longerRow.GetCellValue(1, 1), longerRow.GetCellValue(2, 1) });
        }

        [Fact]
        public void MinMaxDictionary_RemovingTheMinimumOrMaximumMovesIt()
        {
            // The keys 5, 2 and 9 make 2 the minimum and 9 the maximum. Removing both leaves 5 as
            // both minimum and maximum.
            var dictionary = new MinMaxDictionary<int, string> { [5] = "five", [2] = "two", [9] = "nine" };

            dictionary.Remove(2);
            dictionary.Remove(9);

            Assert.Equal(5, dictionary.MinKey);
            Assert.Equal("five", dictionary.GetMinKeyValue());
            Assert.True(dictionary.TryGetMaxKeyValue(out var max));
            Assert.Equal("five", max);
        }

        [Fact]
        public void Slices_RefuseIndicesOutsideTheSlice()
        {
            var list = new List<int> { 0, 1, 2, 3, 4 };
            // Start 1 and count 2 cover list positions 1 and 2, so slice index 1 reads list[2],
            // which is 2.
            var slice = new ListSlice<int>(list, 1, 2);
            var readOnlySlice = new ReadOnlyListSlice<int>(list, 1, 2);

            Assert.Equal(2, slice[1]);
            Assert.Equal(2, readOnlySlice[1]);
            Assert.ThrowsAny<ArgumentException>(() => slice[2]);
            Assert.ThrowsAny<ArgumentException>(() => slice[-1]);
            Assert.ThrowsAny<ArgumentException>(() => slice[2] = 9);
            Assert.ThrowsAny<ArgumentException>(() => readOnlySlice[2]);
            Assert.ThrowsAny<ArgumentException>(() => readOnlySlice[-1]);
            // The refused write left the underlying list untouched.
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, list);
        }
    }
}
