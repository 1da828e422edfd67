/*
 * Tests the numeric helpers: Rounding with several methods, a least common multiple over decimals,
 * rounding a list so its items add up to the rounded sum, and Percentage and InterestRate
 * arithmetic applied to amounts.
 */
using System.Linq;
using Utilities.Booking;
using Utilities.Globalization;
using Utilities.Numerics;
using Xunit;

namespace Utilities.Tests
{
    public class NumericsTests
    {
        /// <summary>
        /// Up rounds toward positive infinity and Down toward negative infinity, so -1.249 up gives
        /// -1.24 and -1.2301 down gives -1.24; Truncate cuts toward zero.
        /// </summary>
        [Theory]
        [InlineData(1.245, RoundingMethod.ToEven, 1.24)]
        [InlineData(1.245, RoundingMethod.AwayFromZero, 1.25)]
        [InlineData(1.2301, RoundingMethod.Up, 1.24)]
        [InlineData(1.23, RoundingMethod.Up, 1.23)]        // nothing to round
        [InlineData(-1.249, RoundingMethod.Up, -1.24)]
        [InlineData(-1.2301, RoundingMethod.Down, -1.24)]
        [InlineData(-1.23, RoundingMethod.Down, -1.23)]
        [InlineData(1.249, RoundingMethod.Down, 1.24)]
        [InlineData(-1.249, RoundingMethod.Truncate, -1.24)]
        public void RoundsToTwoPlacesTheChosenWay(double value, RoundingMethod method, double expected)
        {
            // The double inputs are cast to decimal, so 1.245 is exact and the midpoint cases
            // behave as written.
            Assert.Equal((decimal)expected, Rounding.Round((decimal)value, 2, method));
        }

        [Fact]
        public void LeastCommonMultipleKeepsTenFractionalDigits()
        {
            // The helper still works at the tenth fractional digit: 1e-10 and 2e-10 give 2e-10.
            Assert.Equal(0.0000000002m, EuclidExt.LeastCommonMultiple(0.0000000001m, 0.0000000002m));
        }

        [Fact]
        public void RoundedItemsAddUpToTheRoundedSum()
        {
            // each 0.0099 rounds up, each 0.0049 down: 0.05 against a sum of 0.0642, rounded 0.06
            decimal[] values = { 0.0099m, 0.0099m, 0.0099m, 0.0099m, 0.0099m, 0.0049m, 0.0049m, 0.0049m };
            decimal[] expected = { 0.01m, 0.01m, 0.01m, 0.01m, 0.01m, 0.01m, 0m, 0m };

            // Six items come out as 0.01 and the last two as 0, so the eight add up to 0.06, the
            // rounded total returned in sum.
            Assert.Equal(expected, Rounding.RoundDownUp(values, 2, RoundingMethod.AwayFromZero, out decimal sum));
            Assert.Equal(0.06m, sum);
            // RoundFlipDirection reaches the same items for this input.
            Assert.Equal(expected, Rounding.RoundFlipDirection(values, 2, RoundingMethod.AwayFromZero, out _));
        }

        [Fact]
        public void PercentageGivesShareRaiseAndReduction()
        {
            Percentage twenty = Percentage.FromPercent(20m);
            // 20% of 200 is 40; IncrementBy adds that share and DecrementBy subtracts it.
            Assert.Equal(40m, 200m.ApplyPercentage(twenty));
            Assert.Equal(240m, 200m.IncrementBy(twenty));
            Assert.Equal(160m, 200m.DecrementBy(twenty));
            // Multiplying percentages multiplies their fractions: 0.5 × 0.2 = 0.1.
            Assert.Equal(Percentage.FromPercent(10m), Percentage.FromPercent(50m) * twenty);
            // An increase multiplier of 1.2 stands for 20%.
            Assert.Equal(twenty, Percentage.FromIncMultiplier(1.2m));
        }

        [Fact]
        public void InterestIsTheShareOfTheAmount()
        {
            InterestRate five = InterestRate.FromIncMultiplier(1.05m);
            Assert.Equal(InterestRate.FromPercent(5m), five);
            // 5% interest on a net of 200 is 10, in the same currency.
            Assert.Equal(NetAmountOfMoney.Create(10m, Currency.EUR), NetAmountOfMoney.Create(200m, Currency.EUR).GetInterest(five));
        }
    }
}
