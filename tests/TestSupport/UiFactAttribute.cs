using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace TestSupport
{
    /// <summary>
    /// A test that uses WinForms or System.Drawing runs on <see cref="UiThread"/>, as a [Fact] or [Theory] would.
    /// </summary>
    [XunitTestCaseDiscoverer("TestSupport.UiFactDiscoverer", "TestSupport")]
    public sealed class UiFactAttribute : FactAttribute { }

    [XunitTestCaseDiscoverer("TestSupport.UiTheoryDiscoverer", "TestSupport")]
    public sealed class UiTheoryAttribute : TheoryAttribute { }

    /// <summary>
    /// The one thread on which all UI tests run, with a WinForms message loop. Under Mono, libgdiplus lays out
    /// all text through one process-wide pango font map, which crashes (SIGSEGV in FcPatternEqual) when two
    /// threads measure text at once, and WindowsFormsSynchronizationContext delivers every Post (BackgroundWorker
    /// progress and completion, awaits) to the thread that first created a control. xunit runs tests on changing
    /// thread-pool threads, so without this a test's forms and callbacks may live on different threads.
    /// </summary>
    public static class UiThread
    {
        private static readonly SynchronizationContext Context = Start();

        private static SynchronizationContext Start()
        {
            SynchronizationContext context = null;
            Exception failure = null;
            using var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                // A failure here fails the tests instead of leaving them waiting for the thread.
                try
                {
                    context = new WindowsFormsSynchronizationContext();
                    SynchronizationContext.SetSynchronizationContext(context);
                }
                catch (Exception e) { failure = e; }
                finally { ready.Set(); }
                // A test that calls Application.Exit ends the loop; the next one gets a new loop.
                for (;;) Application.Run();
            }) { IsBackground = true, Name = "WinForms tests" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            if (failure != null) throw new InvalidOperationException("The WinForms test thread did not start", failure);
            return context;
        }

        public static Task<T> Run<T>(Func<Task<T>> start)
        {
            var started = new TaskCompletionSource<Task<T>>();
            Context.Post(_ =>
            {
                try { started.SetResult(start()); }
                catch (Exception e) { started.SetException(e); }
            }, null);
            return started.Task.Unwrap();
        }
    }

    public sealed class UiTestCase : XunitTestCase
    {
        [Obsolete("Called by the de-serializer", true)]
        public UiTestCase() { }

        public UiTestCase(IMessageSink sink, TestMethodDisplay display, TestMethodDisplayOptions options, ITestMethod method, object[] arguments = null)
            : base(sink, display, options, method, arguments) { }

        public override Task<RunSummary> RunAsync(IMessageSink sink, IMessageBus bus, object[] constructorArguments, ExceptionAggregator aggregator, CancellationTokenSource cancellation)
            => UiThread.Run(() => base.RunAsync(sink, bus, constructorArguments, aggregator, cancellation));
    }

    public sealed class UiTheoryTestCase : XunitTheoryTestCase
    {
        [Obsolete("Called by the de-serializer", true)]
        public UiTheoryTestCase() { }

        public UiTheoryTestCase(IMessageSink sink, TestMethodDisplay display, TestMethodDisplayOptions options, ITestMethod method)
            : base(sink, display, options, method) { }

        public override Task<RunSummary> RunAsync(IMessageSink sink, IMessageBus bus, object[] constructorArguments, ExceptionAggregator aggregator, CancellationTokenSource cancellation)
            => UiThread.Run(() => base.RunAsync(sink, bus, constructorArguments, aggregator, cancellation));
    }

    public sealed class UiFactDiscoverer : FactDiscoverer
    {
        public UiFactDiscoverer(IMessageSink sink) : base(sink) { }

        protected override IXunitTestCase CreateTestCase(ITestFrameworkDiscoveryOptions options, ITestMethod method, IAttributeInfo attribute)
            => new UiTestCase(DiagnosticMessageSink, options.MethodDisplayOrDefault(), options.MethodDisplayOptionsOrDefault(), method);
    }

    public sealed class UiTheoryDiscoverer : TheoryDiscoverer
    {
        public UiTheoryDiscoverer(IMessageSink sink) : base(sink) { }

        protected override IEnumerable<IXunitTestCase> CreateTestCasesForDataRow(ITestFrameworkDiscoveryOptions options, ITestMethod method, IAttributeInfo attribute, object[] row)
            => new[] { new UiTestCase(DiagnosticMessageSink, options.MethodDisplayOrDefault(), options.MethodDisplayOptionsOrDefault(), method, row) };

        protected override IEnumerable<IXunitTestCase> CreateTestCasesForTheory(ITestFrameworkDiscoveryOptions options, ITestMethod method, IAttributeInfo attribute)
            => new[] { new UiTheoryTestCase(DiagnosticMessageSink, options.MethodDisplayOrDefault(), options.MethodDisplayOptionsOrDefault(), method) };
    }
}
