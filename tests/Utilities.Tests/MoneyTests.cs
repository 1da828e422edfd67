/*
 * Checks AmountOfMoney arithmetic: same-currency amounts sum, Zero takes the currency of the other
 * operand, mixing currencies throws, and gross minus tax gives a net amount.
 */
using System;
using System.Linq;
using Utilities.Booking;
using Utilities.Globalization;
using Xunit;

namespace Utilities.Tests
{
    public class MoneyTests
    {
        [Fact]
        public void AmountsOfMoney_ZeroSeedsAnyCurrency_MixedCurrenciesThrow()
        {
            var sum = new[] { AmountOfMoney.Create(1.5m, Currency.EUR), AmountOfMoney.Create(2m, Currency.EUR) }.Sum();
            Assert.Equal(AmountOfMoney.Create(3.5m, Currency.EUR), sum);
            // Zero carries no currency of its own, so subtracting the sum from it gives EUR.
            Assert.Equal(Currency.EUR, (AmountOfMoney.Zero - sum).Currency);
            Assert.Throws<ArgumentException>(() => sum + AmountOfMoney.Create(1m, Currency.USD));
            Assert.Equal(NetAmountOfMoney.Create(100m, Currency.EUR), GrossAmountOfMoney.Create(120m, Currency.EUR) - TaxAmountOfMoney.Create(20m, Currency.EUR));
        }
    }
}
