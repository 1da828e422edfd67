/*
 * Tests tax splitting for invoice items. It covers splitting gross or net amounts into net, tax
 * and gross with a caller-supplied rounding function, the national VAT rate tables for Austria and
 * Germany, summing items per rate, and the debit or credit split by sign. Every creation call gets
 * Cents, so all results are whole cents.
 */
using System;
using Utilities.Invoicing;
using Xunit;

namespace Utilities.Tests
{
    public class InvoicingTests
    {
        /// <summary>
        /// Rounds to two places with midpoints away from zero, so 16.665 would become 16.67.
        /// </summary>
        private static decimal Cents(decimal d) => Math.Round(d, 2, MidpointRounding.AwayFromZero);

        [Fact]
        public void GrossSumSplitsIntoNetAndTaxAndBack()
        {
            TaxRate rate = NationalValueAddedTaxRates.Austria[ValueAddedTaxType.RegularTaxRate];
            // At 20%, a gross of 100 gives a net of 100 / 1.2 = 83.333…, which rounds to 83.33,
            // and a tax of 16.67; together they are exactly 100.
            Assert.Equal(new TaxItem(new TaxRate(20m), 83.33m, 16.67m, 100m), TaxItem.CreateForGrossAmount(rate, 100m, Cents));
            // Starting from a net of 83.33, the tax is 16.666, which rounds to 16.67, and the same
            // item results.
            Assert.Equal(new TaxItem(new TaxRate(20m), 83.33m, 16.67m, 100m), TaxItem.Create(rate, 83.33m, Cents));
        }

        [Theory]
        [InlineData("AT", ValueAddedTaxType.GenuinelyTaxExempt, 0)]
        [InlineData("AT", ValueAddedTaxType.ReducedTaxRate, 10)]
        [InlineData("AT", ValueAddedTaxType.AdditionalReducedTaxRate3, 7)]
        [InlineData("DE", ValueAddedTaxType.RegularTaxRate, 19)]
        [InlineData("DE", ValueAddedTaxType.AdditionalReducedTaxRate1, null)]   // Germany has none
        public void EachCountryGivesTheRateOfATaxType(string country, ValueAddedTaxType type, int? percent)
        {
            var rates = country == "AT" ? NationalValueAddedTaxRates.Austria : NationalValueAddedTaxRates.Germany;
            // For a tax type the country lacks, TryGet returns false and the indexer throws
            // ArgumentException instead of returning a default.
            Assert.Equal(percent.HasValue, rates.TryGet(type, out TaxRate rate));
            if (percent.HasValue)
                Assert.Equal(new TaxRate(percent.Value), rates[type]);
            else
                Assert.Throws<ArgumentException>(() => rates[type]);
        }

        [Fact]
        public void RecalculatedSumRoundsTheTaxOncePerRate()
        {
            var items = new ITaxItem[]
            {
                TaxItem.Create(new TaxRate(20m), 0.04m, Cents),   // 0.008 tax, 0.01 on its own
                TaxItem.Create(new TaxRate(10m), 1.00m, Cents),
                TaxItem.Create(new TaxRate(20m), 0.04m, Cents),
                TaxItem.Create(new TaxRate(20m), 0.04m, Cents),
            };
            // Plain Sum adds each item's already rounded tax: three times 0.01 plus 0.10 gives
            // 0.13.
            Assert.Equal(new TaxItemsSum(1.12m, 0.13m, 1.25m), items.Sum());
            // Recalculating rounds the tax once per rate: 0.12 net at 20% is 0.024, which rounds
            // to 0.02; adding 0.10 gives 0.12, and the gross is 1.24.
            Assert.Equal(new TaxItemsSum(1.12m, 0.12m, 1.24m), TaxItemExtensions.RecalculateAndSum(items, Cents));
        }

        [Theory]
        [InlineData(120, 120, 0)]
        [InlineData(-120, 0, 120)]
        public void PositiveAmountsAreDebitNegativeOnesCredit(int gross, int debit, int credit)
        {
            var item = TaxItem.CreateForGrossAmount(new TaxRate(20m), gross, Cents);
            // A positive gross counts entirely as debit and a negative gross as credit, and each
            // side is reported as a non-negative amount.
            Assert.Equal<(decimal, decimal)>((debit, credit), (item.GetDebitGrossAmount(), item.GetCreditGrossAmount()));
            // At 20%, the net is five sixths of the gross, so 120 gives 100.
            Assert.Equal<(decimal, decimal)>((debit / 6m * 5m, credit / 6m * 5m), (item.GetDebitNetAmount(), item.GetCreditNetAmount()));
        }
    }
}
