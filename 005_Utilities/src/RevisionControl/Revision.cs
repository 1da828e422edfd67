/*
 * Represents one open revision handed out by RevisionFactory. It records the version number, the
 * owning factory, the requesting initiator and the property-changed flag. On its first Dispose it
 * calls the callback the factory supplied, which lets the factory clear its active revision. Later
 * Dispose calls do nothing because of the isDisposed guard.
 */
using log4net;
using System;
using System.Reflection;

namespace Utilities.RevisionControl
{
    public class Revision : IRevision, IDisposable
    {
        /// <summary>
        /// Callback supplied by the factory and invoked with this instance during the first
        /// Dispose(true); this is how the factory learns that the revision has ended.
        /// </summary>
        readonly private OnRevisionDisposingDelegate OnDisposing;

        private bool isDisposed = false;

        public int Version { get; private set; }
        public IRevisionFactory Owner { get; }
        public object Initiator { get; }
        public bool InvokePropertyChanged { get; }
        protected internal Revision(RevisionFactory owner, object initiator, int version, bool invokePropertyChanged, OnRevisionDisposingDelegate onDisposing)
        {
            InvokePropertyChanged = invokePropertyChanged;
            Version = version;
            Owner = owner;
            Initiator = initiator;
            OnDisposing = onDisposing;

            if (log.IsDebugEnabled) log.Debug($"Revision {Version} für Initiator {SafeToString(Initiator)} und Owner {SafeToString(Owner?.Owner)} erzeugt ");
        }

        private static string SafeToString(object o)
        {
            if (o != null)
                return o.ToString();

            return "<null>";
        }

        /// <summary>
        /// The callback and the log entry run only when disposing is true. isDisposed is set either
        /// way, so a second call returns at once and the callback fires at most once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                OnDisposing?.Invoke(this);
                if (log.IsDebugEnabled) log.Debug($"Revision {Version} für Initiator {SafeToString(Initiator)} und Owner {SafeToString(Owner.Owner)} disposed ");
            }

            isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
