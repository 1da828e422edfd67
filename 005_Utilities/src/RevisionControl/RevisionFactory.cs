/*
 * Hands out Revision objects for an owner object and keeps at most one of them active, guarded by
 * a lock. Each Get method creates a revision and stores it as ActiveRevision. The revision's
 * Dispose calls OnRevisionDisposing, which clears ActiveRevision so the next request can succeed.
 * GetNextRevision and GetNextOrActiveRevision increment Version, GetCurrentRevision reuses the
 * current number, and GetRevision accepts any number up to the current one. Callers must dispose
 * each revision before requesting another, except in the nested same-initiator case that
 * GetNextOrActiveRevision allows.
 */
using log4net;
using System;
using System.Reflection;

namespace Utilities.RevisionControl
{
    public class RevisionFactory : IRevisionFactory
    {
        public int Version { get; protected set; } = 0;
        public IRevision ActiveRevision { get; private set; } = null;

        /// <summary>
        /// Passed to every Revision as its disposing callback. It clears ActiveRevision under the
        /// same lock as the Get methods and ignores which revision is passed in.
        /// </summary>
        protected void OnRevisionDisposing(IRevision revision)
        {
            lock (getRevisionLocker)
            {
                ActiveRevision = null; /*als Aktuell markierte Revision freigeben, damit naechste Revision angefordert werden kann*/
            }
        }
        public object Owner { get; protected set; }

        /// <summary>
        /// Serializes all reads and writes of ActiveRevision and Version across the Get methods and
        /// the disposing callback.
        /// </summary>
        readonly object getRevisionLocker = new object();

        public RevisionFactory(object owner)
        {
            Version = 0;
            Owner = owner;

            if (log.IsDebugEnabled) log.Debug($"RevisionControl  für Owner {SafeToString(Owner)} erzeugt ");
        }

        /// <summary>
        /// Unlike the helper in Revision, this one catches exceptions from ToString and returns the
        /// message, so a throwing ToString does not escape from the constructor's log call.
        /// </summary>
        private static string SafeToString(object o)
        {
            try
            {
                return o == null ? "<null>" : o.ToString();

            }
            catch (Exception ex)
            {
                return "SafeToString(): " + ex.Message;
            }
        }

        public IRevision GetNextOrActiveRevision(bool invokePropertyChanged, out bool dispose)
        {
            return GetNextOrActiveRevision((object)null, invokePropertyChanged, out dispose);
        }

        /// <summary>
        /// When a revision is already active, this returns it for nested use, and the out parameter
        /// dispose tells the caller whether it created the revision and must therefore dispose it.
        /// Example: with Version 3 and no active revision, the first call yields version 4 with
        /// dispose true. A second call from the same initiator before disposal returns that same
        /// revision with dispose false.
        /// </summary>
        public virtual IRevision GetNextOrActiveRevision(object initiator, bool invokePropertyChanged, out bool dispose)
        {
            lock (getRevisionLocker)
            {
                dispose = false;

                if (ActiveRevision != null)
                {
                    // Initiators are compared by reference through object's != operator, so an
                    // equal but distinct object counts as a different initiator, and two null
                    // initiators match.
                    if (ActiveRevision.Initiator != initiator)
                        throw new InvalidOperationException("verschachtelte Revisionen sind nur gültig wenn sie vom selben Objekt angefordert werden");
                    // A differing flag only logs a warning; the returned revision keeps its
                    // original InvokePropertyChanged.
                    if (ActiveRevision.InvokePropertyChanged != invokePropertyChanged)
                        log.Warn("verschachtelte Revisionen: neuer Aufruf möchte InvokePropertyChanged = " + invokePropertyChanged + "verwenden, dis bestehende Revision hat aber InvokePropertyChanged = " + ActiveRevision.InvokePropertyChanged + " gesetzt");
                }
                else
                {
                    Version++;
                    ActiveRevision = new Revision(this, initiator, Version, invokePropertyChanged, OnRevisionDisposing);
                    dispose = true;
                }

                return ActiveRevision;
            }
        }

        public IRevision GetNextRevision(bool invokePropertyChanged)
        {
            return GetNextRevision((object)null, invokePropertyChanged);
        }

        public virtual IRevision GetNextRevision(object initiator, bool invokePropertyChanged)
        {
            lock (getRevisionLocker)
            {
                if (ActiveRevision != null)
                    throw new InvalidOperationException("es kann nur eine Revision gleichzeitig aktiv sein");

                Version++;

                ActiveRevision = new Revision(this, initiator, Version, invokePropertyChanged, OnRevisionDisposing);

                return ActiveRevision;
            }
        }

        public IRevision GetCurrentRevision(bool invokePropertyChanged)
        {
            return GetCurrentRevision((object)null, invokePropertyChanged);
        }

        public virtual IRevision GetCurrentRevision(object initiator, bool invokePropertyChanged)
        {
            lock (getRevisionLocker)
            {
                if (ActiveRevision != null)
                    throw new InvalidOperationException("es kann nur eine Revision gleichzeitig aktiv sein");

                // Version is not incremented, so after a GetNextRevision that produced 4, this
                // revision also carries 4.
                ActiveRevision = new Revision(this, initiator, Version, invokePropertyChanged, OnRevisionDisposing);

                return ActiveRevision;
            }
        }

        public IRevision GetRevision(int version, bool invokePropertyChanged)
        {
            return GetRevision((object)null, version, invokePropertyChanged);
        }

        public virtual IRevision GetRevision(object initiator, int version, bool invokePropertyChanged)
        {
            lock (getRevisionLocker)
            {
                if (ActiveRevision != null)
                    throw new InvalidOperationException("es kann nur eine Revision gleichzeitig aktiv sein");
                // Only the upper bound is checked, so any number up to and including Version is
                // accepted, including zero or negative values.
                if (version > Version)
                    throw new InvalidOperationException("es kann nur eine Revision kleiner oder gleich der aktiven Versionsnummer angefordert werden");

                ActiveRevision = new Revision(this, initiator, version, invokePropertyChanged, OnRevisionDisposing);

                return ActiveRevision;
            }
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
