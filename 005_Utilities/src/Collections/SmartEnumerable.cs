/*
 * Wraps a sequence so each element arrives with its position, whether it is the first, and, on
 * request, whether it is the last. Entries share the wrapper's single underlying enumerator:
 * reading IsLast advances it one step, and the loop in GetEnumerator checks IsLastWasCalled to
 * reuse that step instead of advancing again. AsSmartEnumerable is the extension-method entry
 * point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Utilities.Collections
{
    public class SmartEnumerable<T> : IEnumerable<SmartEnumerableEntry<T>>
    {
        private readonly IEnumerable<T> mEnumerable;

        public SmartEnumerable(IEnumerable<T> enumerable)
        {
            if (enumerable == null)
            {
                throw new ArgumentNullException("enumerable");
            }
            mEnumerable = enumerable;
        }

        public IEnumerator<SmartEnumerableEntry<T>> GetEnumerator()
        {
            using (IEnumerator<T> enumerator = mEnumerable.GetEnumerator())
            {
                bool isFirst = true;
                var index = 0;
                SmartEnumerableEntry<T> entry = null;

                while (true)
                {
                    // Stop once the previous entry has already read IsLast and found that its
                    // MoveNext returned false.
                    if (entry != null
                        && entry.Index >= 0
                        && entry.IsLastWasCalled
                        && entry.IsLast)
                    {
                        break;
                    }

                    // Advance here only if the previous entry did not read IsLast, because
                    // otherwise IsLast already moved the enumerator onto the next element. Trace
                    // for [a, b] with IsLast read each time: a comes from this MoveNext, its
                    // IsLast advances to b and returns false, b is then built from Current without
                    // moving, its IsLast returns true, and the check above ends the loop.
                    if (entry == null
                        || entry.Index < 0
                        || (entry != null
                            && entry.Index >= 0
                            && !entry.IsLastWasCalled))
                    {
                        if (!enumerator.MoveNext())
                        {
                            break;
                        }
                    }

                    entry = new SmartEnumerableEntry<T>
                        (enumerator, isFirst, enumerator.Current, index++);

                    yield return entry;

                    isFirst = false;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SmartEnumerableEntry<T>
    {
        private readonly IEnumerator<T> mEnumerator;
        private bool mIsLast;

        internal SmartEnumerableEntry
            (IEnumerator<T> enumerator, bool isFirst, T value, int index)
        {
            mEnumerator = enumerator;

            IsFirst = isFirst;
            IsLastWasCalled = false;
            mIsLast = false;
            Value = value;
            Index = index;
        }

        public T Value { get; }
        public bool IsFirst { get; }

        /// <summary>
        /// Computed lazily and once: the first read consumes the next element of the shared
        /// enumerator, so it is meant to be read while this entry is still the current one.
        /// </summary>
        public bool IsLast
        {
            get
            {
                if (!IsLastWasCalled)
                {
                    mIsLast = !mEnumerator.MoveNext();
                    IsLastWasCalled = true;
                }
                return mIsLast;
            }
        }

        public bool IsLastWasCalled { get; private set; }

        public int Index { get; }

        public override string ToString()
        {
            return string.Format
                (CultureInfo.InvariantCulture,
                 "Index = {0}, IsFirst = {1}, IsLastWasCalled = {2}, IsLast = {3}, Value = {4}",
                 Index,
                 IsFirst,
                 IsLastWasCalled,
                 IsLastWasCalled ? mIsLast.ToString() : "?",
                 Value is null
                     ? "<null>"
                     : Value.ToString()
                );
        }
    }

    public static class SmartEnumerableUtils
    {
        public static SmartEnumerable<T> AsSmartEnumerable<T>
            (this IEnumerable<T> source)
        {
            return new SmartEnumerable<T>(source);
        }
    }
}
