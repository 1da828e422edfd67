using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Utilities;
using TestSupport;
using Xunit;

namespace Cylanor.Tests
{
    /// <summary>The index download against stubs/VpiServer (made-up data for 2020 to 2024).</summary>
    public sealed class VpiDownloadTests : IDisposable
    {
        private readonly Process server;
        private readonly CtrlIndexierungAt ctrl;
        private readonly MainForm owner = new MainForm();
        private readonly Form form;
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public VpiDownloadTests()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            var exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(VpiDownloadTests).Assembly.CodeBase).LocalPath), "VpiServer.exe");
            server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port}") { UseShellExecute = false, RedirectStandardOutput = true });
            server.StandardOutput.ReadLine(); // "listening on …" once it accepts connections
            ctrl = new CtrlIndexierungAt(port);
            // The control offers the download only inside a contract form owned by the main window.
            form = new Form { Owner = owner };
            form.Controls.Add(ctrl);
        }

        public void Dispose()
        {
            server.Kill();
            server.Dispose();
            form.Dispose();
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
        public void ProvisionalMonthsAreMarked()
        {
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
        public void AnUnregisteredCopyGetsTheUpgradeLinkInsteadOfTheDownload()
        {
            form.Show();
            var parts = Parts(ctrl).ToList();
            Assert.Empty(parts.OfType<Button>());
            var link = parts.OfType<LinkLabel>().Single();
            Assert.Contains("Upgrade", link.Text);
            // The whole text, down to the link on its last line, lies inside the control.
            var bottom = ctrl.PointToClient(link.PointToScreen(new Point(0, link.GetPreferredSize(new Size(link.ClientSize.Width, 0)).Height))).Y;
            Assert.InRange(bottom, 0, ctrl.ClientSize.Height);
        }

        /// <summary>Shows the contract form for a copy with the given serial number and gives the control's parts.</summary>
        private IEnumerable<Control> ShowFor(string serial)
        {
            owner.Registration.Seriennummer = serial;
            form.Show();
            return Parts(ctrl);
        }

        private static IEnumerable<Control> Parts(Control control) => control.Controls.Cast<Control>().SelectMany(c => Parts(c).Prepend(c));

        /// <summary>Clicks the download button as a de-AT user, as the data's decimal comma needs. The download lies behind
        /// the licence check: the main window is given the registration of a full licence, as a copy that passed it has.</summary>
        private void Download(string index, YearMonth month)
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            ctrl.Indexbezeichnung = index;
            ctrl.Bezugsmonat = month;
            ShowFor("010000MUSTERXX").OfType<Button>().Single().PerformClick();
        }

        /// <summary>Points the download addresses, which the program takes from its .config, at the stand-in.</summary>
        private sealed class CtrlIndexierungAt : CtrlIndexierung
        {
            public CtrlIndexierungAt(int port)
            {
                DownloadUrlVPI20 = new Uri($"http://127.0.0.1:{port}/OGD_vpi20_VPI_2020_1.csv");
                DownloadCodesUrl = new Uri($"http://127.0.0.1:{port}/OGD_vpi10_VPI_2010_1_C-VPIZR-0.csv");
            }
        }
    }
}
