/*
 * Tests parts of Utilities from data handling to background work. A local file URI feeds the
 * Indexwerte parser, and CSV and Excel XML export run on small tables, as does DataTable.ToCsv.
 * The worker tests run jobs on background workers and wait on events with timeouts so that a hang
 * fails the test. Other tests cover how the download control ends on a malformed URL, line
 * splitting and the ExecutionOutcome checks. The file-based tests write uniquely named temporary
 * files and delete them in finally.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Utilities;
using Utilities.Collections;
using Utilities.Data;
using Utilities.Net;
using Utilities.Settings;
using Utilities.Strings;
using Utilities.Threading;
using Utilities.Web;
using Xunit;

namespace Utilities.Tests
{
    public class CsvAndWorkerTests
    {
        [Fact]
        public void DownloadIndexwerte_ReadsMonthlyAndYearlyRowsOfASemicolonFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "utilities-tests-vpi-" + Guid.NewGuid() + ".csv");
            // The first row names the columns. VPIZR-202401 becomes YearMonth(2024, 1), and the
            // yearly VPIZR-2023 becomes month 0. The quoted 1.120,1 is read with a dot as
            // thousands separator and a comma as decimal point, giving 1120.1. The count of 2
            // shows that the VPI-1 row is left out.
            File.WriteAllText(file,
                "C-VPIZR-0;C-VPI20-0;F-VPIMZBM\n" +
                "VPIZR-202401;VPI-0;123,4\n" +
                "VPIZR-2023;VPI-0;\"1.120,1\"\n" +
                "VPIZR-202402;VPI-1;99\n");
            try
            {
                var client = new IndexwerteWebServiceClient(new SettingsDictionary());
                // A Uri built from a local path is a file URI, so the download reads the temporary
                // file without any network.
                var values = client.DownloadIndexwerte(new Uri(file));

                Assert.Equal(2, values.Count);
                Assert.Equal(123.4m, values[new YearMonth(2024, 1)]);
                Assert.Equal(1120.1m, values[new YearMonth(2023, 0)]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DownloadIndexwerte_GivesNullWhenAColumnIsMissing()
        {
            string file = Path.Combine(Path.GetTempPath(), "utilities-tests-vpi-" + Guid.NewGuid() + ".csv");
            // The C-VPI20-0 column is left out, and the expected result for that is null rather
            // than an exception.
            File.WriteAllText(file, "C-VPIZR-0;F-VPIMZBM\nVPIZR-202401;123,4\n");
            try
            {
                Assert.Null(new IndexwerteWebServiceClient(new SettingsDictionary()).DownloadIndexwerte(new Uri(file)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CsvExport_QuotesAFieldWithALineBreak()
        {
            var data = new SimpleTabularData().SetColHeaders("Text", "Note").SetRowValues(0, "first\nsecond", "x");
            using var stream = new MemoryStream();
            // IfNeccessary quotes only the field with the line break. UTF8Encoding(false) writes
            // no byte order mark, so the text starts straight at the header.
            using (var export = new TabularExportCSV(new TabluarDataExportSource(data), stream, new UTF8Encoding(false)) { QuoteCsvValues = QuoteCsvValues.IfNeccessary })
            {
                // The export is disposed before the stream is read so that its output is in the
                // stream. MemoryStream.ToArray still works on a closed stream.
                export.Export();
            }

            string nl = Environment.NewLine;
            // Rows end with Environment.NewLine, while the \n inside the quoted field is kept as
            // it is.
            Assert.Equal("Text;Note" + nl + "\"first\nsecond\";x" + nl, Encoding.UTF8.GetString(stream.ToArray()));
        }

        [Fact]
        public void DataTableToCsv_SkipsDeletedRowsAndQuotesLineBreaks()
        {
            var table = new DataTable();
            table.Columns.Add("A");
            table.Columns.Add("B");
            table.Rows.Add("1", "first\nsecond");
            table.Rows.Add("2", "gone");
            // After AcceptChanges, Delete only marks a row as Deleted. Deleting a row that is
            // still Added would remove it outright and leave nothing for ToCsv to skip.
            table.AcceptChanges();
            table.Rows[1].Delete();

            string nl = Environment.NewLine;
            Assert.Equal("A;B" + nl + "1;\"first\nsecond\"" + nl, table.ToCsv(';'));
        }

        [Fact]
        public void ExcelXmlExport_WritesDateAndTimeAndEscapesAnyText()
        {
            var data = new SimpleTabularData().SetColHeaders("When", "Link").SetRowValues(0, new DateTime(2024, 5, 1, 13, 45, 0), new Uri("http://example.org/?a=1&b=2"));
            using var stream = new MemoryStream();
            using (var export = new TabularExportExcelXml(new TabluarDataExportSource(data), stream, new UTF8Encoding(false)))
            {
                export.Export();
            }

            // The stream is rewound because the export left its position at the end.
            stream.Position = 0;
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var cells = XDocument.Load(stream).Descendants(ss + "Data").Select(d => d.Value).ToArray();
            // The date comes out in ISO form with milliseconds. The ampersand reads back as plain
            // text, so the export must have escaped it; otherwise XDocument.Load would have
            // failed.
            Assert.Equal(new[] { "When", "Link", "2024-05-01T13:45:00.000", "http://example.org/?a=1&b=2" }, cells);
        }

        [Fact]
        public void ExecuteableWrapper_RunsInABackgroundWorkerAndReportsItsOutcome()
        {
            // WorkerReportsProgress is set because the job calls ReportProgress.
            var worker = new StandardBackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            IExecuteable job = new ExecuteableWrapper(w =>
            {
                w.ReportProgress(50, "half");
                return w.CancellationPending ? ExecutionOutcome.Cancelled : ExecutionOutcome.Success;
            });
            ExecutionOutcome outcome = ExecutionOutcome.None;
            using var done = new ManualResetEventSlim();
            IBackgroundWorker bw = worker;
            // The outcome returned by the wrapped delegate travels through e.Result from DoWork to
            // RunWorkerCompleted.
            bw.DoWork += (s, e) => e.Result = job.Execute(bw);
            bw.RunWorkerCompleted += (s, e) => { outcome = (ExecutionOutcome)e.Result; done.Set(); };
            bw.RunWorkerAsync();

            // The event is set on the completion thread. The timeout turns a hung worker into a
            // failed test instead of a blocked run.
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(outcome.IsSuccess());
            Assert.False(outcome.IsFailureOrCancelled());
        }

        [Fact]
        public void AbortableWorker_AbortAfterTheRunHasEndedAbortsNothing()
        {
            using var worker = new AbortableBackgroundWorker();
            using var done = new ManualResetEventSlim();
            worker.DoWork += (s, e) => { };
            worker.RunWorkerCompleted += (s, e) => done.Set();
            worker.RunWorkerAsync();

            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            // Abort returns false here because the run has already ended.
            Assert.False(worker.Abort());
        }

        [Fact]
        public void HttpDownload_EndsAtOnceWithoutSuccessForAMalformedUrl()
        {
            using var ctrl = new CtrlHttpDownload();
            ctrl.RemoteFiles.Add(new RemoteFileInfo { Name = "a.txt", Url = "not a url", LocalPath = Path.GetTempPath() });
            bool finished = false;
            ctrl.DownloadsFinished += (s, e) => finished = true;
            ctrl.Start();
            var watch = Stopwatch.StartNew();
            // DoEvents lets queued window messages run while the loop waits. The 40-second cap
            // keeps a missing DownloadsFinished event from hanging the run.
            while (!finished && watch.Elapsed < TimeSpan.FromSeconds(40))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            Assert.True(finished);
            // The failure comes from the URL, so the download counts as incomplete without having
            // timed out.
            Assert.True(ctrl.IncompleteDownload);
            Assert.False(ctrl.TimedOut);
            Assert.False(ctrl.Success);
        }

        [Fact]
        public void SplitLines_SplitsCrLfOnce()
        {
            // \r\n is one break, so no empty string appears between a and b.
            Assert.Equal(new[] { "a", "b" }, "a\r\nb".SplitLines().ToArray());
        }

        [Fact]
        public void ExecutionOutcome_FailureOnCleanupCountsAsFailureOnlyWhenAskedFor()
        {
            // By default FailureOnCleanup counts as success; it counts as failure only when the
            // caller asks for that.
            Assert.True(ExecutionOutcome.FailureOnCleanup.IsSuccess());
            Assert.False(ExecutionOutcome.FailureOnCleanup.IsSuccess(allowFailureOnCleanup: false));
            Assert.False(ExecutionOutcome.FailureOnCleanup.IsFailure());
            Assert.True(ExecutionOutcome.FailureOnCleanup.IsFailure(includeFailureOnCleanup: true));
            Assert.True(ExecutionOutcome.Cancelled.IsFailureOrCancelled());
        }
    }
}
