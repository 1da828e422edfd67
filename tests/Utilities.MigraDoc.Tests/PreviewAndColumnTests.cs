/*
 * Tests the MigraDoc print preview form, automatic column widths and character substitution, all
 * on a UI test thread. The static constructor installs the substitute font resolver once, before
 * the first test in the class runs. The preview test starts a WinForms timer before calling the
 * modal PrintOrSave. The timer's handler finds the preview form, drives its buttons and records
 * what it shows. The list it fills is checked only after the modal call returns. The leak test
 * creates and disposes the form in a separate method so that only a weak reference to it survives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MigraDoc.Rendering.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using TestSupport;
using Xunit;

namespace Utilities.MigraDoc.Tests
{
    public class PreviewAndColumnTests
    {
        static PreviewAndColumnTests() => SubstituteFontResolver.Install();

        [UiFact]
        public void Preview_PagesForwardAndBack()
        {
            // The list holds the page count first, then one pair per click: the preview's page,
            // then the page box. Next gives 2,2. A second Next stays at 2,2 because page 2 is
            // already the last. Prev gives 1,1 and Last gives 2,2.
            var seen = new List<int>();
            // Pages through the modal preview once it is up, noting page count, page and page box.
            using var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // Ticks arrive while the preview's modal loop runs, so the handler polls until the
                // form exists and does nothing before then.
                var form = Application.OpenForms.OfType<FormPdfPrintPreview>().FirstOrDefault();
                if (form == null)
                {
                    return;
                }
                // The timer stops before the form is used, so a later tick cannot drive the form a
                // second time.
                timer.Stop();
                try
                {
                    var preview = (DocumentPreview)form.Controls.Find("documentPreview", true).Single();
                    var page = (NumericUpDown)form.Controls.Find("edPage", true).Single();
                    void Click(string name)
                    {
                        ((Button)form.Controls.Find(name, true).Single()).PerformClick();
                        seen.Add(preview.Page);
                        seen.Add((int)page.Value);
                    }
                    seen.Add(preview.PageCount);
                    Click("btNextPage");
                    Click("btNextPage");
                    Click("btPrevPage");
                    Click("btLastPage");
                }
                finally
                {
                    // Closing the form in finally ends the modal preview even if a control lookup
                    // throws; otherwise PrintOrSave would never return and the test would hang.
                    form.Close();
                }
            };
            timer.Start();

            Assert.True(PrintOrSaveTests.TwoPageDocument().PrintOrSave(PrintMode.PrintPreview, "x.pdf"));

            Assert.Equal(new[] { 2, 2, 2, 2, 2, 1, 1, 2, 2 }, seen);
        }

        /// <summary>
        /// NoInlining keeps the form's only strong reference inside this frame, so the reference is
        /// gone once the method returns and the collector can reclaim the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference OpenAndDisposePreview()
        {
            using var form = new FormPdfPrintPreview(null, null);
            return new WeakReference(form);
        }

        [UiFact]
        public void DisposedPreview_IsNotHeldByTheApplication()
        {
            WeakReference preview = OpenAndDisposePreview();

            // The second Collect reclaims objects that became unreachable only after their
            // finalizers ran.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            // A live reference here would mean something, such as an application-wide list or a
            // handler, still roots the disposed form.
            Assert.False(preview.IsAlive);
        }

        [UiFact]
        public void AutoSizeColumns_SharesTheRestByPercentAndKeepsTheOthers()
        {
            var table = new Table();
            // Four 2 cm columns; the first is then widened to 3 cm.
            Column[] cols = Enumerable.Range(0, 4).Select(_ => table.AddColumn(Unit.FromCentimeter(2))).ToArray();
            cols[0].Width = Unit.FromCentimeter(3);

            // With 17 cm in all, the Fixed column keeps 3 cm and the AutoSize column keeps 2 cm,
            // leaving 12 cm. Split 20:60 between the Percent and Fill columns, that is 3 cm and 9
            // cm, matching the expected widths.
            new ColumnAttributesList()
                .Append(cols[0], Unit.Zero, Unit.Zero, SizeType.Fixed, 0)
                .Append(cols[1], Unit.Zero, Unit.Zero, SizeType.AutoSize, 0)
                .Append(cols[2], Unit.Zero, Unit.Zero, SizeType.Percent, 20)
                .Append(cols[3], Unit.Zero, Unit.Zero, SizeType.Fill, 60)
                .AutoSizeColumns(Unit.FromCentimeter(17));

            Assert.Equal(new[] { 3.0, 2.0, 3.0, 9.0 }, cols.Select(c => System.Math.Round(c.Width.Centimeter, 2)));
        }

        [UiFact]
        public void SubstituteCharacters_KeepsAutosizedTextOnOneLine()
        {
            // The program's flags for autosized cells.
            var flags = SubstituteCharactersFlags.HyphenMinusToMinus | SubstituteCharactersFlags.MaskAutosizedText;

            // The outer spaces are trimmed, the hyphen becomes a minus sign (U+2212) and the inner
            // space becomes a no-break space (U+00A0), so the text cannot wrap.
            Assert.Equal("a\u2212b\u00A0c", Utils.SubstituteCharacters("  a-b c ", flags));
            // With HyphenMinusToNBHyphen added, the expected output keeps the plain hyphen
            // unchanged.
            Assert.Equal("a-b", Utils.SubstituteCharacters("a-b", flags | SubstituteCharactersFlags.HyphenMinusToNBHyphen));
        }
    }
}
