using Utilities.Kontaktdaten;
using Xunit;

namespace Utilities.Tests
{
    public class PhoneNumberTests
    {
        [Fact]
        public void ParsesANumberWithHyphenAndFillsTheDefaultCountryCode()
        {
            var number = new PhoneNumber("(01) 234-567 / 89");

            Assert.Equal("+43 (1) 234-567 / 89", number.CanonicalNumber);
        }
    }
}
