/*
 * Holds a value that can be assigned once: the first write stores it and sets HasValue, and later
 * writes are ignored or, when the throwOnMultipleWrite constructor flag is set, rejected with
 * InvalidOperationException. Being a struct, each copy keeps its own state, so writing through a
 * copy leaves the original unset.
 */
using System;

namespace Utilities.Collections
{
    public struct WriteOnceValue<TValue>
        : IEquatable<WriteOnceValue<TValue>>
    {
        private TValue mValue;
        private bool hasValue;

        /// <summary>
        /// A default instance has this false, so repeated writes to it are silently dropped.
        /// </summary>
        private bool ThrowOnMultipleWrite { get; }

        public bool HasValue
        {
            readonly get => hasValue;
            private set => hasValue = value;
        }

        public TValue Value
        {
            get
            {
                if (!HasValue)
                {
                    throw new InvalidOperationException
                        ("cannot access value before it is set");
                }
                return mValue;
            }
            set
            {
                if (HasValue)
                {
                    if (ThrowOnMultipleWrite)
                    {
                        throw new InvalidOperationException
                            ("cannot assign a new value once it has been set");
                    }

                    return;
                }

                mValue = value;
                HasValue = true;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is WriteOnceValue<TValue>)
            {
                var other = (WriteOnceValue<TValue>) obj;
                return this.Equals(other);
            }
            return false;
        }

        public bool Equals(WriteOnceValue<TValue> other)
        {
            // Two unset values are equal, and two set values compare through the static
            // object.Equals, so two nulls match; the write-once flag plays no part.
            return !HasValue && !other.HasValue
                   || HasValue && other.HasValue && Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            // Unset and null both hash to 0, which keeps hashing consistent with Equals for two
            // unset values or two nulls.
            if (!HasValue)
            {
                return 0;
            }
            TValue value = Value;
            if (value == null)
            {
                return 0;
            }
            return value.GetHashCode();
        }

        public static bool operator ==
            (WriteOnceValue<TValue> left, WriteOnceValue<TValue> right)
        {
            return left.Equals(right);
        }

        public static bool operator !=
            (WriteOnceValue<TValue> left, WriteOnceValue<TValue> right)
        {
            return !left.Equals(right);
        }

        public WriteOnceValue
            (TValue value,
             bool throwOnMultipleWrite = false)
        {
            // Starts already set, so any later write is ignored or throws.
            HasValue = true;
            mValue = value;
            ThrowOnMultipleWrite = throwOnMultipleWrite;
        }

        public WriteOnceValue(bool throwOnMultipleWrite = false)
        {
            HasValue = false;
            mValue = default(TValue);
            ThrowOnMultipleWrite = throwOnMultipleWrite;
        }
    }
}
