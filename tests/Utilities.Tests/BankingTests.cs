using System;
using Utilities.Banking;
using Xunit;

namespace Utilities.Tests
{
    public class BankingTests
    {
        [Theory]
        [InlineData("DE89 3704 0044 0532 0130 00", true, "DE89370400440532013000")]   // the check digits fit
        [InlineData("DE89 3704 0044 0532 0130 01", false, "")]                        // one digit changed
        [InlineData("de89 3704 0044 0532 0130 00", false, "")]                        // lower case is no IBAN
        [InlineData("  ", true, "")]                                                  // blank stays empty
        public void IbanIsTakenOnlyWithItsCheckDigits(string text, bool taken, string value)
        {
            Assert.Equal(taken, IBAN.TryCreate(text, out IBAN iban));
            Assert.Equal(value, iban.ToString());
        }

        [Theory]
        [InlineData("DEUTDEFF", true)]
        [InlineData("DEUT DEFF 500", true)]   // 11 characters, spaces taken out
        [InlineData("DEUTDEF", false)]        // 7 characters
        [InlineData("DEUTDE1F", false)]       // location code may not start with 0 or 1
        [InlineData("DEUTDEFO", false)]       // nor end in O
        public void BicIsTakenOnlyInItsForm(string text, bool taken)
        {
            if (taken)
                Assert.Equal(text.Replace(" ", ""), BIC.Create(text).ToString());
            else
                Assert.Throws<FormatException>(() => BIC.Create(text));
        }
    }
}
