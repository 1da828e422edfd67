/*
 * Tests two groups of value types. LandRegisterShares are fractions of a property with a count and
 * a total; the tests add them, compare them by ratio, turn them into percentages and format them.
 * Vouchers are identified by date, type and number; the tests sort them with the default
 * comparers, format, copy and compare them, and put them in a hash set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Utilities.Booking;
using Utilities.FacilityManagement;
using Xunit;

namespace Utilities.Tests
{
    public class LandRegisterSharesAndVoucherTests
    {
        [Fact]
        public void SharesAddUpOverTheirLeastCommonDenominator()
        {
            var units = new[] { new LandRegisterShares(1, 4), new LandRegisterShares(1, 6), new LandRegisterShares(0, 100), new LandRegisterShares(2, 12) };

            // The sum equals 7/12, that is 3/12 + 2/12 + 2/12, with the 0/100 share adding
            // nothing.
            Assert.Equal(new LandRegisterShares(7, 12), units.Sum());
            // Two halves add up to exactly the whole.
            Assert.True(new[] { new LandRegisterShares(1, 2), new LandRegisterShares(1, 2) }.Sum().Is100Percent);
            // A share of nothing can't be put over a denominator.
            Assert.Throws<InvalidOperationException>(() => new LandRegisterShares(1, 0) + new LandRegisterShares(1, 4));
        }

        [Fact]
        public void SharesGiveTheirPercentRatioAndText()
        {
            var third = new LandRegisterShares(1, 3);

            // One third is 33.333…, which at two places becomes 33.33.
            Assert.Equal(33.33m, (decimal)third.GetPercent(2));
            // One eighth is 12.5 percent, which at zero places becomes 13, so the midpoint goes
            // up.
            Assert.Equal(13m, (decimal)new LandRegisterShares(1, 8).GetPercent(0));
            // With a zero total, GetPercent gives no value, while the Percent property gives 0.
            Assert.True(new LandRegisterShares(1, 0).GetPercent(2).IsNone);
            Assert.Equal(0m, new LandRegisterShares(1, 0).Percent);
            // Same ratio compares the fractions and not their parts, so 1/2 and 2/4 match.
            Assert.True(new LandRegisterShares(1, 2).HasSameRatio(new LandRegisterShares(2, 4)));
            Assert.False(third.HasSameRatio(new LandRegisterShares(1, 2)));
            // Trailing decimal zeros are dropped, so 250.00 prints as 250.
            Assert.Equal("250 / 1000", new LandRegisterShares(250.00m, 1000m).ToString(CultureInfo.InvariantCulture));
            // The template names the placeholders; the culture supplies the decimal comma, and the
            // percent is shown with four places.
            Assert.Equal("1/3 = 33,3333 %", third.ToString("{count}/{total} = {percent} %", new CultureInfo("de-AT")));
        }

        [Fact]
        public void VouchersSortByDateTypeAndNumberAndAreEqualOnlyWithTheSameDate()
        {
            var march5 = new DateOnly(2024, 3, 5);
            var march6 = new DateOnly(2024, 3, 6);
            var vouchers = new List<IVoucher> { new Voucher(march6, "AR", "1"), new Voucher(march5, "ER", "2"), new Voucher(march5, "AR", "2"), new Voucher(march5, "AR", "10") };

            // Sorts by date, then type, then number, and numbers are compared as text, so "10"
            // comes before "2".
            vouchers.Sort(VoucherComparer.Default);

            Assert.Equal(new[] { "2024-03-05 AR / 10", "2024-03-05 AR / 2", "2024-03-05 ER / 2", "2024-03-06 AR / 1" }, vouchers.Select(v => v.ToString()));
            // The format arguments are the date as {0}, the type as {1} and the number as {2}.
            Assert.Equal("AR-2 vom 05.03.2024", new Voucher(march5, "AR", "2").ToString("{1}-{2} vom {0:dd.MM.yyyy}", CultureInfo.InvariantCulture));
            // The copy constructor takes any IVoucher and produces an equal Voucher.
            Assert.Equal(new Voucher(march5, "AR", "2"), new Voucher(vouchers[1]));
            Assert.NotEqual(new Voucher(march5, "AR", "2"), new Voucher(march6, "AR", "2"));
            // Equal vouchers hash alike, so the duplicate collapses and three entries remain.
            Assert.Equal(3, new HashSet<Voucher> { new Voucher(march5, "AR", "2"), new Voucher(march5, "AR", "2"), new Voucher(march6, "AR", "2"), new Voucher(march5, "AR", "3") }.Count);
            // Type is compared before number, so AR comes first even though its number 2 is larger
            // than 1.
            Assert.True(VoucherIdComparer.Default.Compare(new VoucherId("AR", "2"), new VoucherId("ER", "1")) < 0);
        }
    }
}
