using System.Globalization;
using Xunit;

namespace Utilities.Resources.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void StringsComeFromTheEmbeddedResources()
        {
            Assert.Equal("Page", Labels.page);
            Assert.Equal("1,234.50", 1234.5m.ToString(Formats.amountOfMoney, CultureInfo.InvariantCulture));
            Assert.Equal("0", Solnero.Formats.konto); // a resource in a subfolder
        }

        [Fact]
        public void BitmapsComeFromThePreserializedResources()
        {
            Assert.Equal(16, Bitmaps.printer.Width);
        }
    }
}
