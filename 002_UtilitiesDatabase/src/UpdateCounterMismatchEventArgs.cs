/*
 * Reports an expected and an actual counter value to handlers, which may change Cancel; the caller
 * supplies the starting Cancel value.
 */
using System.ComponentModel;

namespace Utilities.Database {
    public class UpdateCounterMismatchEventArgs : CancelEventArgs {
        public int ExpectedValue { get; }
        public int ActualValue { get; }
        public UpdateCounterMismatchEventArgs(int expectedValue, int actualValue, bool cancel) : base(cancel) {
            ExpectedValue = expectedValue;
            ActualValue = actualValue;
        }

    }
}
