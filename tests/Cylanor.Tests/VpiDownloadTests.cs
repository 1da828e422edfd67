using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using TestSupport;
using Xunit;
using static Cylanor.Tests.Ui;

namespace Cylanor.Tests
{
    /// <summary>The index download against stubs/VpiServer (made-up data for 2020 to 2024).</summary>
    public sealed class VpiDownloadTests : IDisposable
    {
        private readonly Stub server = new Stub("VpiServer.exe");
        private readonly MainForm owner = new MainForm();
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;
        private CtrlIndexierung ctrl;

        public VpiDownloadTests() => owner.Show();

        public void Dispose()
        {
            server.Dispose();
            owner.Dispose();
            CultureInfo.CurrentCulture = culture;
        }

        [UiFact]
        public void DownloadFillsTheIndexChainedToTheChosenBase()
        {
            // 10.2024 has a row of another index class too, which the type filter drops.
            Download("VPI15", new YearMonth(2024, 10));
            Assert.Equal(Math.Round(124.2m * 1.082m, 1), ctrl.Indexzahl);
        }

        [UiFact]
        public void TheDecimalCommaOfTheDataIsReadUnderAnyCulture()
        {
            Download("VPI20", new YearMonth(2024, 10), "en-US");
            Assert.Equal(124.2m, ctrl.Indexzahl);
        }

        [UiFact]
        public void ProvisionalMonthsAreMarked()
        {
            Open(null);
            var codes = ctrl.GetCodesFromStatistikAt();
            Assert.True(codes[new YearMonth(2024, 11)].Value);
            Assert.False(codes[new YearMonth(2024, 10)].Value);
        }

        [UiFact]
        public void MonthNotInTheDataLeavesTheIndexEmpty()
        {
            var trace = new StringWriter();
            var listener = new TextWriterTraceListener(trace);
            Trace.Listeners.Add(listener);
            try
            {
                Download("VPI20", new YearMonth(2025, 3));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.Null(ctrl.Indexzahl);
            Assert.Contains("!werteVPI20.ContainsKey(ym)", trace.ToString());
        }

        [UiFact]
        public void AnUnreadableValuesFileOrAMissingCodeListEndsTheDownloadQuietly()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            var button = Open("010000MUSTERXX").OfType<Button>().Single();
            ctrl.Indexbezeichnung = "VPI20";
            ctrl.Bezugsmonat = new YearMonth(2024, 10);
            // The code list in place of the values: none of the value columns is there, nothing is filled in.
            typeof(CtrlIndexierung).GetProperty(nameof(ctrl.DownloadUrlVPI20)).SetValue(ctrl, ctrl.DownloadCodesUrl);
            button.PerformClick();
            Assert.Null(ctrl.Indexzahl);
            // No code list on the server: the value is filled in without the provisional check.
            typeof(CtrlIndexierung).GetProperty(nameof(ctrl.DownloadUrlVPI20)).SetValue(ctrl, new Uri($"http://127.0.0.1:{server.Port}/OGD_vpi20_VPI_2020_1.csv"));
            typeof(CtrlIndexierung).GetProperty(nameof(ctrl.DownloadCodesUrl)).SetValue(ctrl, new Uri($"http://127.0.0.1:{server.Port}/missing.csv"));
            button.PerformClick();
            Assert.Equal(124.2m, ctrl.Indexzahl);
        }

        [UiFact]
        public void AnUnregisteredCopyGetsTheUpgradeLinkInsteadOfTheDownload()
        {
            var parts = Open(null).ToList();
            Assert.Empty(parts.OfType<Button>());
            var link = parts.OfType<LinkLabel>().Single();
            Assert.Contains("Upgrade", link.Text);
            // The whole text, down to the link on its last line, lies inside the control.
            var bottom = ctrl.PointToClient(link.PointToScreen(new Point(0, link.GetPreferredSize(new Size(link.ClientSize.Width, 0)).Height))).Y;
            Assert.InRange(bottom, 0, ctrl.ClientSize.Height);
        }

        /// <summary>Opens the Richtwert contract with the main window's button, for a copy with the given serial number
        /// (null: as the check at start left it), and gives its indexation part's parts.</summary>
        private IEnumerable<Control> Open(string serial)
        {
            if (serial != null)
                owner.Registration.Seriennummer = serial;
            Click(owner, "Richtwertmietzins");
            ctrl = (CtrlIndexierung)owner.OwnedForms.Single().Controls.Find("ctrlIndexierung", true).Single();
            // The user turns to the tab that holds it, where it loads.
            var tab = (TabPage)ctrl.Parent.Parent;
            ((TabControl)tab.Parent).SelectedTab = tab;
            // The download addresses, which the program takes from its .config, point at the stand-in.
            typeof(CtrlIndexierung).GetProperty(nameof(ctrl.DownloadUrlVPI20)).SetValue(ctrl, new Uri($"http://127.0.0.1:{server.Port}/OGD_vpi20_VPI_2020_1.csv"));
            typeof(CtrlIndexierung).GetProperty(nameof(ctrl.DownloadCodesUrl)).SetValue(ctrl, new Uri($"http://127.0.0.1:{server.Port}/OGD_vpi10_VPI_2010_1_C-VPIZR-0.csv"));
            return Parts(ctrl);
        }

        private static IEnumerable<Control> Parts(Control control) => control.Controls.Cast<Control>().SelectMany(c => Parts(c).Prepend(c));

        /// <summary>Clicks the download button as a user of the given culture. The download lies behind
        /// the licence check: the main window is given the registration of a full licence, as a copy that passed it has.</summary>
        private void Download(string index, YearMonth month, string culture = "de-AT")
        {
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            var button = Open("010000MUSTERXX").OfType<Button>().Single();
            ctrl.Indexbezeichnung = index;
            ctrl.Bezugsmonat = month;
            button.PerformClick();
        }
    }
}
