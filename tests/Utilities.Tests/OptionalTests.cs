/*
 * Checks the option and result types and the copying constructors of the progress records. It
 * covers mapping, reducing, equality and ordering of Some and None; a success that ignores its
 * fallback; and copies of ProgressInfo and MutableProgressInfo that replace only the values named
 * in the call.
 */
using System;
using Utilities;
using Utilities.IO.Logging;
using Utilities.Optional;
using Utilities.Optional.Results;
using Utilities.Threading;
using Xunit;

// Mono 6.8 on arm64 loads types racily when test classes run side by side (SIGSEGV in
// mono_class_from_typeref_checked), so this assembly runs its tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Utilities.Tests
{
    public class OptionalTests
    {
        [Fact]
        public void Option_MapsAndReducesSomeAndNone()
        {
            Option<int> some = 5;
            // None.Value converts implicitly to an empty Option<int>, just as 5 converts to a
            // Some.
            Option<int> none = None.Value;
            Assert.Equal(10, some.Map(v => v * 2).Reduce(0));
            Assert.Equal(0, none.Map(v => v * 2).Reduce(0));
            Assert.Equal(new Some<int>(5), some);
            Assert.NotEqual(none, some);
            // Compare places None before Some(5).
            Assert.True(Option.Compare(none, some) < 0);
            // Casting an empty option to its value throws rather than giving a default.
            Assert.Throws<InvalidOperationException>(() => (int)none);
        }

        [Fact]
        public void Result_ASuccessReducesToItsContentWhateverTheFallback()
        {
            Result<string> success = Success.Create("Mieter");
            // The cast picks the Reduce overload that takes a fallback value, which a success does
            // not use.
            Assert.Equal("Mieter", success.Reduce((string)null));
        }

        [Fact]
        public void ProgressInfo_CopyReplacesOnlyTheGivenLogValues()
        {
            var src = new ProgressInfo(2);
            // Named arguments change only the given log values of entry 0, and everything else is
            // copied from src.
            var withError = new ProgressInfo(src, Exception: new InvalidOperationException("x"), LogLevel: LogSeverity.Error);
            Assert.IsType<InvalidOperationException>(withError.LogEntries[0].Exception);
            Assert.Equal(LogSeverity.Error, withError.LogEntries[0].LogLevel);

            // Leaving Exception out keeps the exception of the source entry, the very same
            // instance.
            var copy = new ProgressInfo(withError, AppendToLog: false);
            Assert.Same(withError.LogEntries[0].Exception, copy.LogEntries[0].Exception);
            Assert.False(copy.LogEntries[0].AppendToLog);

            // Passing an explicit OptionalValueStruct that holds null clears the exception, which
            // leaving the argument out would not do.
            var cleared = new ProgressInfo(withError, Exception: new OptionalValueStruct<Exception>(null));
            Assert.Null(cleared.LogEntries[0].Exception);
        }

        [Fact]
        public void MutableProgressInfo_CopyMovesToTheGivenLevel()
        {
            var src = new MutableProgressInfo(2);
            // Level 1 moves the copy to the second log entry, so LogLevel lands in entry 1 and
            // entry 0 keeps the level it had.
            var nested = new MutableProgressInfo(src, Level: 1, LogLevel: LogSeverity.Error);
            Assert.Equal(1, nested.Level);
            Assert.Equal(LogSeverity.Error, nested.LogEntries[1].LogLevel);
            Assert.NotEqual(LogSeverity.Error, nested.LogEntries[0].LogLevel);
        }
    }
}
