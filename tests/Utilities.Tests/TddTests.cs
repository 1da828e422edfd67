/*
 * Checks the Tdd node tree. It covers writing a hash of nodes as braced text with tab indentation
 * and escaped quotes, filling ${path} placeholders from the tree, DeepCopy keeping lookups and
 * output, and an optional value node formatting by its format string and culture. The last two
 * tests run both the string-returning ToString and the callback writer on the same node. Tests
 * that depend on number formatting set CurrentCulture to the invariant culture and restore it in
 * finally, so later tests see the culture they started with.
 */
using System;
using System.Globalization;
using System.Text;
using Utilities.IO.Tdd;
using Xunit;

namespace Utilities.Tests
{
    public class TddTests
    {
        [Fact]
        public void TreeIsWrittenAsTddText()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;   // AppendDecimal formats in the current culture
            try
            {
                var root = new TddHashNode("");
                TddUtils.CreateNode(root, "Mieter", "Ali's \"Bau\"");
                // With these flags only the date part is written, as the expected text shows.
                TddUtils.CreateNode(root, "Beginn", new DateTime(2024, 3, 1, 13, 5, 0), true, false);
                TddUtils.CreateNode(root, "Befristet", true);
                // A sequence is written as a bracketed list, and its nameless hash element appears
                // as a bare brace block.
                root.Append(new TddSequenceNode("Posten", new TddHashNode("", TddUtils.CreateNode("Text", "Miete"))));
                // TddIncludedNodes puts its children directly into the parent, so Ort appears at
                // the top level with no wrapper.
                root.Append(new TddIncludedNodes(TddUtils.CreateNode("Ort", "Wien")));
                // AppendDecimal writes one value under seven names. _EDV uses a point and no
                // grouping. The plain name and _L use grouping and two decimals, and _O does not
                // pad the decimals. _A, _AL and _N drop the sign.
                TddUtils.AppendDecimal(root, "Summe", -1234.5m);

                // Line endings are normalised, so the comparison also holds where ToString writes
                // \r\n.
                Assert.Equal(string.Join("\n",
                    "{",
                    "\t\"Mieter\": \"Ali\\'s \\\"Bau\\\"\",",
                    "\t\"Beginn\": \"2024-03-01\",",
                    "\t\"Befristet\": true,",
                    "\t\"Posten\": [",
                    "\t\t{",
                    "\t\t\t\"Text\": \"Miete\"",
                    "\t\t}",
                    "\t],",
                    "\t\"Ort\": \"Wien\",",
                    "\t\"Summe_EDV\": \"-1234.5\",",
                    "\t\"Summe\": \"-1,234.50\",",
                    "\t\"Summe_L\": \"-1,234.50\",",
                    "\t\"Summe_O\": \"-1,234.5\",",
                    "\t\"Summe_A\": \"1,234.50\",",
                    "\t\"Summe_AL\": \"1,234.50\",",
                    "\t\"Summe_N\": \"1,234.50\"",
                    "}",
                    ""), root.ToString(0, TddOptions.DefaultInvariantCulture, false).Replace("\r\n", "\n"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PlaceholdersAreFilledFromTheTreeAndUnknownOnesStay()
        {
            var root = new TddHashNode("", new TddHashNode("Mieter", TddUtils.CreateNode("Name", "Öztürk")), TddUtils.CreateNode("Ort", "Wien"));
            // Only paths that lead to a value are replaced. Mieter.Fax does not exist, Ort.Name
            // asks below a value node, and ${offen has no closing brace, so all three stay as
            // written.
            Assert.Equal("Öztürk in Wien; ${Mieter.Fax} ${Ort.Name} ${offen",
                root.ExpandText("${Mieter.Name} in ${Ort}; ${Mieter.Fax} ${Ort.Name} ${offen"));
        }

        [Fact]
        public void DeepCopyKeepsHashLookupsAndDecimalText()
        {
            var root = new TddHashNode("", new TddHashNode("Mieter", TddUtils.CreateNode("Name", "Öztürk")), new TddDecimalValueNode("Summe", 1234.5m));
            var copy = (TddHashNode)root.DeepCopy();
            Assert.Equal("Öztürk", copy.ExpandText("${Mieter.Name}"));
            // The same text from copy and original shows that the decimal node kept its value and
            // formatting.
            Assert.Equal(root.ToString(0, TddOptions.DefaultInvariantCulture, false), copy.ToString(0, TddOptions.DefaultInvariantCulture, false));
        }

        [Fact]
        public void OptionalNumberIsWrittenWithItsFormatAndCultureByBothWriters()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var node = new TddOptionalValueNode<double>("Betrag", 1234.5, "0.00");
                // de-AT uses a comma as the decimal separator, so the format 0.00 gives 1234,50
                // under this options culture rather than the current one.
                var options = new TddOptions(new CultureInfo("de-AT"));
                var appended = new StringBuilder();
                // The callback overload appends its text to the builder, and that text must match
                // the string overload's result.
                node.ToString(0, options, s => appended.Append(s), false);
                Assert.Equal("\"Betrag\": \"1234,50\"\n", node.ToString(0, options, false).Replace("\r\n", "\n"));
                Assert.Equal("\"Betrag\": \"1234,50\"\n", appended.ToString());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OptionalTextThatIsNoNumberIsLeftOutUnderTheNumberFormatByBothWriters()
        {
            // Under the num format, text that does not parse as a number writes nothing at all,
            // not even its name.
            var node = new TddOptionalValueNode<string>("Plz", "A-1010", "num");
            var appended = new StringBuilder();
            node.ToString(0, TddOptions.DefaultInvariantCulture, s => appended.Append(s), false);
            Assert.Equal("", node.ToString(0, TddOptions.DefaultInvariantCulture, false));
            Assert.Equal("", appended.ToString());
        }
    }
}
