/*
 * Tracks a cancellable pass over a list: total count and position, the current item and its
 * outcome, and counts of successes, failures and skips. Only members marked JsonProperty are
 * serialized, so the current item, the last exception and Cancel stay out of the JSON.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using Utilities.Threading;

namespace Utilities.Database {
    [JsonObject(MemberSerialization.OptIn)]
    public class ListEventArgs<T> : CancelEventArgs, IListEventArgs, IListEventArgs<T> {
        public Exception LastException { get; set; }
        [JsonProperty]
        public int TotalCount { get; set; }
        [JsonProperty]
        public int Position { get; set; }
        public T CurrentItem { get; set; }
        /// <summary>
        /// Non-generic callers see CurrentItem boxed as object.
        /// </summary>
        object IListEventArgs.CurrentItem { get { return CurrentItem; } }
        [JsonProperty]
        public ExecutionOutcome CurrentOutcome { get; set; }
        public Type ItemType { get { return typeof(T); } }
        [JsonProperty]
        public int Successes { get; set; }
        [JsonProperty]
        public int Failures { get; set; }
        [JsonProperty]
        public int Skipped { get; set; }

        private ExecutionOutcome? mOutcome;

        [JsonProperty]
        public ExecutionOutcome Outcome {
            get {
                // An explicit set wins. Otherwise Cancel gives UserCanceled, then zero failures
                // gives Success, else UnHandledError; for example, unset with Cancel false and
                // Failures 2 yields UnHandledError.
                return mOutcome ?? (Cancel ? ExecutionOutcome.UserCanceled :
                    (Failures == 0) ? ExecutionOutcome.Success : ExecutionOutcome.UnHandledError);
            }
            set { mOutcome = value; }
        }

        [JsonProperty]
        public bool Skip { get; set; }
        public ListEventArgs() {
            LastException = null;
            TotalCount = -1;
            Position = -1;
            CurrentItem = default(T);
            CurrentOutcome = ExecutionOutcome.None;
            Failures = 0;
            Successes = 0;
            Skipped = 0;
            Skip = false;
            Cancel = false;
        }
        bool IListEventArgs.Cancel { get { return Cancel; } }
    }
}
