/*
 * Checks phone number normalization: PhoneNumber fills in +43 when the number has no country code,
 * and PhoneUtils removes a bracketed trunk zero and matches mobile prefixes in normalized form.
 */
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

            // The trunk zero of the area code is dropped, so (01) becomes (1).
            Assert.Equal("+43 (1) 234-567 / 89", number.CanonicalNumber);
        }

        [Fact]
        public void PhoneUtils_DropsTheBracketedTrunkZeroAndMatchesPrefixesInTheNormalizedForm()
        {
            Assert.Equal("00431234567", PhoneUtils.GetPhoneNumber("+43 (0)1 234 567", "43", "1", false, false));
            // 0664 matches the prefix 0043664 once both are normalized, and the result is the
            // digits as a long.
            Assert.Equal(43664123456L, PhoneUtils.GetMobilePhoneNumber("0664 123456", "43", "1", new[] { "0043664" }));
        }
    }
}
