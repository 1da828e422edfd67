using System;
using System.Globalization;
using Utilities.IO.Tdd;
using Xunit;

namespace Utilities.Tests
{
    public class TddTests
    {
        [Fact]
        public void ValueNodes_WriteTddLinesWithCommasBetweenSiblings()
        {
            var root = new TddParentNode("", "{", "}");
            TddUtils.CreateNode(root, "Mieter", "Anna \"Ann\" Huber");
            TddUtils.CreateNode(root, "Befristet", true);
            TddUtils.CreateNode(root, "Beginn", new DateTime(2024, 3, 1), true, false);
            TddUtils.CreateNode(root, "Ende", (DateTime?)null, true, false);

            string text = root.ToString(new TddOptions(CultureInfo.InvariantCulture), false).Replace("\r", "");

            Assert.Equal(
                "{\n" +
                "\t\"Mieter\": \"Anna \\\"Ann\\\" Huber\",\n" +
                "\t\"Befristet\": true,\n" +
                "\t\"Beginn\": \"2024-03-01\",\n" +
                "\t\"Ende\": \"\"\n" +
                "}\n", text);
        }
    }
}
