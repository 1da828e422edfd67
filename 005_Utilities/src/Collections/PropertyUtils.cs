/*
 * Lazily fills a field passed by reference: each helper returns the field if it is non-null,
 * otherwise stores a new value in it first and returns that.
 */
using System;

namespace Utilities.Collections
{
    public static class PropertyUtils
    {
        public static T GetAutoProperty<T>(ref T backingField) where T : new() {
            return backingField ??= new T();
        }

        public static T GetAutoProperty<T>(ref T backingField, T newValue) {
            return backingField ??= newValue;
        }

        /// <summary>
        /// The null check runs before the field is examined, so a null delegate throws even when
        /// the field is already set.
        /// </summary>
        public static T GetAutoProperty<T>(ref T backingField, Func<T> constructionDelegate) {
            if (constructionDelegate is null) {
                throw new ArgumentNullException(nameof(constructionDelegate));
            }

            return backingField ??= constructionDelegate();
        }
    }
}
