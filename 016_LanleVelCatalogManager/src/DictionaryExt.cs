/*
 * Adds a check that a dictionary maps a key to a given value, using the default equality comparer.
 */
using System;
using System.Collections.Generic;

namespace LanleVel.CatalogManager
{
    internal static class DictionaryExt
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static bool ContainsPair<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            TValue val;
            // A missing key gives false, even when the value passed is the type's default.
            return dictionary.TryGetValue(key, out val) && EqualityComparer<TValue>.Default.Equals(val, value);
        }
    }
}
