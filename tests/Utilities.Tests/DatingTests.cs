/*
 * Exercises the date value types the way the rest of the program uses them: text parsing and
 * formatting under de-AT, ordering, integer conversion through TypeDescriptor, string
 * interpolation and a round trip through XML. YearMonth gets most of the checks, covering valid
 * input, rejected input and the month-zero value. Each fact builds its own values, so the culture
 * field is the only thing the tests share.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Utilities;
using Utilities.Dating;
using Utilities.Xml.XmlElements;
using Xunit;

namespace Utilities.Tests
{
    public class DatingTests
    {
        /// <summary>
        /// Parsing and formatting below pass this culture explicitly, so the results don't depend
        /// on the machine's current culture.
        /// </summary>
        private static readonly CultureInfo DeAt = new("de-AT");

        [Fact]
        public void YearMonth_RoundTripsThroughTextFormats()
        {
            YearMonth ym = YearMonth.Parse("03.2024", DeAt);
            Assert.Equal(new YearMonth(2024, 3), ym);
            Assert.Equal("03.2024", ym.ToString("MM.yyyy", DeAt));
            // The parameterless ToString output, shown in the trailing comment, parses back under
            // the invariant culture to an equal value.
            Assert.Equal(ym, YearMonth.Parse(ym.ToString(), CultureInfo.InvariantCulture));   // "2024-03"
            // A short year is accepted, so "7/30" reads as July 2030.
            Assert.Equal(new YearMonth(2030, 7), YearMonth.Parse("7/30", DeAt));
        }

        [Fact]
        public void YearMonth_RejectsTextAndMonthsThatAreNoMonth()
        {
            Assert.Throws<ArgumentException>(() => YearMonth.Parse("März", DeAt));
            // Month 13 makes TryParse fail and leaves the out value at Empty rather than a partly
            // filled value.
            Assert.False(YearMonth.TryParse("13.2024", out var ym, DeAt));
            Assert.Equal(YearMonth.Empty, ym);
            // Empty formats to an empty string instead of a date text.
            Assert.Equal(string.Empty, YearMonth.Empty.ToString("MM.yyyy", DeAt));
        }

        [Fact]
        public void YearMonth_YearsValueHasMonthZeroAndSortsBeforeJanuary()
        {
            // Month 0 stands for a whole year, and the comparisons below place it after December
            // 2022 and before January 2023.
            var year = new YearMonth(2023, 0);
            Assert.Equal("00.2023", year.ToString("MM.yyyy", DeAt));
            Assert.True(year < new YearMonth(2023, 1));
            Assert.True(new YearMonth(2022, 12) < year);
        }

        [Fact]
        public void Dates_ConvertToTheAskedIntegerTypeAndMonthDayInterpolatesAsMonthAndDay()
        {
            // The converter packs the parts as decimal digits: 2024, 3, 15 gives 20240315, and
            // MonthDay 12/31 gives 1231.
            Assert.Equal(20240315L, (long)TypeDescriptor.GetConverter(typeof(YearMonthDay)).ConvertTo(new YearMonthDay(2024, 3, 15), typeof(long)));
            Assert.Equal(1231UL, (ulong)TypeDescriptor.GetConverter(typeof(MonthDay)).ConvertTo(new MonthDay(12, 31), typeof(ulong)));
            // Interpolation uses MonthDay's default text, which is month and day joined by a
            // hyphen.
            Assert.Equal("Ab 12-31", $"Ab {new MonthDay(12, 31)}");
        }

        [Fact]
        public void DateOnlyElement_RoundTripsThroughXml()
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("root"));
            var written = new DateOnlyElement(null, "Beginn", new DateOnly(2024, 2, 29));
            XmlNode node = written.ToXml(doc.DocumentElement, true);

            // A separate instance that starts at MinValue proves the date is read from the node,
            // and 29 February checks that a leap day survives the trip.
            var read = new DateOnlyElement(null, "Beginn", DateOnly.MinValue);
            read.FromXml(node);
            Assert.Equal(new DateOnly(2024, 2, 29), read.Value);
        }
    }
}
