using System;
using System.Collections.Generic;

namespace Utilities.Collections
{
    /// <summary>
    /// Deconstruction and zipping helpers for pairs.
    /// </summary>
    public static class PairUtils
    {
        /// <summary>
        /// Deconstructs a <see cref="IPair{TFirst, TSecond}"/>.
        /// </summary>
        /// <typeparam name="TFirst">Type of the first item.</typeparam>
        /// <typeparam name="TSecond">Type of the second item.</typeparam>
        /// <param name="pair">Pair to deconstruct.</param>
        /// <param name="item1">Item of the first element.</param>
        /// <param name="item2">Item of the second element.</param>
        public static void Deconstruct<TFirst, TSecond>(this IPair<TFirst, TSecond> pair,
            out TFirst item1, out TSecond item2) {
            // Lets `var (a, b) = pair;` work for any IPair.
            item1 = pair.First;
            item2 = pair.Second;
        }

        /// <summary>
        /// Deconstructs a <see cref="KeyValuePair{TKey, TValue}"/>.
        /// </summary>
        /// <typeparam name="TFirst">Type of the first item.</typeparam>
        /// <typeparam name="TSecond">Type of the second item.</typeparam>
        /// <param name="pair">Pair to deconstruct.</param>
        /// <param name="item1">Item of the first element.</param>
        /// <param name="item2">Item of the second element.</param>
        public static void Deconstruct<TFirst, TSecond>(
            this KeyValuePair<TFirst, TSecond> pair, out TFirst item1, out TSecond item2) {
            // Lets key/value pairs be deconstructed the same way.
            item1 = pair.Key;
            item2 = pair.Value;
        }

        /// <summary>
        /// Converts a list of <typeparamref name="TFirst"/> and a list of
        /// <typeparamref name="TSecond"/> to an <see cref="IEnumerable{ImmutablePair{TFirst, TSecond}}"/>.
        /// </summary>
        /// <typeparam name="TFirst">Type of the list.</typeparam>
        /// <typeparam name="TSecond">Type of the list.</typeparam>
        /// <param name="list1">List 1</param>
        /// <param name="list2">List 2</param>
        /// <returns>An <see cref="IEnumerable{ImmutablePair{TFirst, TSecond}}"/>.</returns>
        /// <exception cref="ArgumentNullException">One of the lists is null.</exception>
        public static IEnumerable<ImmutablePair<TFirst, TSecond>> ToImmutablePairs<TFirst, TSecond>(
            IList<TFirst> list1, IList<TSecond> list2) {
            // The null checks are deferred until the first MoveNext, because this is an iterator.
            if (list1 is null) {
                throw new ArgumentNullException(nameof(list1));
            }

            if (list2 is null) {
                throw new ArgumentNullException(nameof(list2));
            }

            // Extra items in the longer list are ignored. For example, lists of 3 and 5 items give
            // 3 pairs.
            int count = Math.Min(list1.Count, list2.Count);
            for (int i = 0; i < count; i++) {
                yield return new ImmutablePair<TFirst, TSecond>(list1[i], list2[i]);
            }
        }

        /// <summary>
        /// Converts a <see cref="IEnumerable{TFirst}"/> and a <see cref="IEnumerable{TSecond}"/>
        /// to an <see cref="IEnumerable{ImmutablePair{TFirst, TSecond}}"/>.
        /// </summary>
        /// <typeparam name="TFirst">Type of the list.</typeparam>
        /// <typeparam name="TSecond">Type of the list.</typeparam>
        /// <param name="list1">List 1</param>
        /// <param name="list2">List 2</param>
        /// <returns>An <see cref="IEnumerable{ImmutablePair{TFirst, TSecond}}"/>.</returns>
        /// <exception cref="ArgumentNullException">One of the lists is null.</exception>
        public static IEnumerable<ImmutablePair<TFirst, TSecond>> ToImmutablePairs<TFirst, TSecond>(
            IEnumerable<TFirst> list1, IEnumerable<TSecond> list2) {
            if (list1 is null) {
                throw new ArgumentNullException(nameof(list1));
            }

            if (list2 is null) {
                throw new ArgumentNullException(nameof(list2));
            }

            using (var e1 = list1.GetEnumerator())
            using (var e2 = list2.GetEnumerator()) {
                // If e1 advances and e2 is already finished, one extra item of list1 is consumed and
                // dropped. The enumerators are disposed when enumeration ends or stops early.
                while (e1.MoveNext() && e2.MoveNext()) {
                    yield return new ImmutablePair<TFirst, TSecond>(e1.Current, e2.Current);
                }
            }
        }

        /// <summary>
        /// Converts a list of <typeparamref name="TFirst"/> and a list of
        /// <typeparamref name="TSecond"/> to an <see cref="IEnumerable{ImmutablePair{TFirst, TSecond}}"/>
        /// using a given conversion operation.
        /// </summary>
        /// <typeparam name="TFirst">Type of the resulting items of list 1.</typeparam>
        /// <typeparam name="TSecond">Type of the resulting items of list 2.</typeparam>
        /// <typeparam name="TFirstInput">Type of the input items of list 1.</typeparam>
        /// <typeparam name="TSecondInput">Type of the input items of list 2.</typeparam>
        /// <param name="list1">List 1</param>
        /// <param name="operation1">The conversion method used to convert items of the
        /// first list.</param>
        /// <param name="list2">List 2</param>
        /// <param name="operation2">The conversion method used to convert items of the
        /// second list.</param>
        /// <returns>An <see cref="IEnumerable{ImmutablePair{TFirst, TSecond}}"/>.</returns>
        /// <exception cref="ArgumentNullException">One of the lists is null.</exception>
        public static IEnumerable<ImmutablePair<TFirst, TSecond>> ToImmutablePairs
            <TFirst, TSecond, TFirstInput, TSecondInput>(this IList<TFirstInput> list1,
            Func<TFirstInput, TFirst> operation1, IList<TSecondInput> list2,
            Func<TSecondInput, TSecond> operation2) {
            if (list1 is null) {
                throw new ArgumentNullException(nameof(list1));
            }

            if (list2 is null) {
                throw new ArgumentNullException(nameof(list2));
            }

            // operation1 and operation2 are invoked lazily, once per yielded pair, and again if
            // the result is enumerated again.
            int count = Math.Min(list1.Count, list2.Count);
            for (int i = 0; i < count; i++) {
                yield return new ImmutablePair<TFirst, TSecond>(operation1.Invoke(list1[i]),
                    operation2.Invoke(list2[i]));
            }
        }

        /// <summary>
        /// Converts a <see cref="IEnumerable{TFirst}"/> and a <see cref="IEnumerable{TSecond}"/>
        /// to an <see cref="IEnumerable{ImmutablePair{TFirst, TSecond}}"/> using a given conversion
        /// operation.
        /// </summary>
        /// <typeparam name="TFirst">Type of the resulting items of list 1.</typeparam>
        /// <typeparam name="TSecond">Type of the resulting items of list 2.</typeparam>
        /// <typeparam name="TFirstInput">Type of the input items of list 1.</typeparam>
        /// <typeparam name="TSecondInput">Type of the input items of list 2.</typeparam>
        /// <param name="list1">List 1</param>
        /// <param name="operation1">The conversion method used to convert items of the
        /// first list.</param>
        /// <param name="list2">List 2</param>
        /// <param name="operation2">The conversion method used to convert items of the
        /// second list.</param>
        /// <returns>An <see cref="IEnumerable{ImmutablePair{TFirst, TSecond}}"/>.</returns>
        /// <exception cref="ArgumentNullException">One of the lists is null.</exception>
        public static IEnumerable<ImmutablePair<TFirst, TSecond>> ToImmutablePairs
            <TFirst, TSecond, TFirstInput, TSecondInput>(IEnumerable<TFirstInput> list1,
            Func<TFirstInput, TFirst> operation1, IEnumerable<TSecondInput> list2,
            Func<TSecondInput, TSecond> operation2) {
            if (list1 is null) {
                throw new ArgumentNullException(nameof(list1));
            }

            if (list2 is null) {
                throw new ArgumentNullException(nameof(list2));
            }

            using (var e1 = list1.GetEnumerator())
            using (var e2 = list2.GetEnumerator()) {
                // The same short-circuit applies here, so operation1 is called only for items that are
                // actually paired.
                while (e1.MoveNext() && e2.MoveNext()) {
                    yield return new ImmutablePair<TFirst, TSecond>(operation1.Invoke(e1.Current),
                        operation2.Invoke(e2.Current));
                }
            }
        }

        /// <summary>
        /// Converts a list of <typeparamref name="TFirst"/> and a list of
        /// <typeparamref name="TSecond"/> to an <see cref="IEnumerable{MutablePair{TFirst, TSecond}}"/>.
        /// </summary>
        /// <typeparam name="TFirst">Type of the list.</typeparam>
        /// <typeparam name="TSecond">Type of the list.</typeparam>
        /// <param name="list1">List 1</param>
        /// <param name="list2">List 2</param>
        /// <returns>An <see cref="IEnumerable{MutablePair{TFirst, TSecond}}"/>.</returns>
        /// <exception cref="ArgumentNullException">One of the lists is null.</exception>
        public static IEnumerable<MutablePair<TFirst, TSecond>> ToMutablePairs<TFirst, TSecond>(
            IList<TFirst> list1, IList<TSecond> list2) {
            if (list1 is null) {
                throw new ArgumentNullException(nameof(list1));
            }

            if (list2 is null) {
                throw new ArgumentNullException(nameof(list2));
            }

            // Each enumeration creates new mutable pair objects, so changes to them do not carry
            // over to a later enumeration.
            int count = Math.Min(list1.Count, list2.Count);
            for (int i = 0; i < count; i++) {
                yield return new MutablePair<TFirst, TSecond>(list1[i], list2[i]);
            }
        }
    }
}
