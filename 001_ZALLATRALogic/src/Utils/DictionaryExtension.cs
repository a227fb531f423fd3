/*
 * Adds a key only when the dictionary lacks it, returning false and leaving any existing value
 * untouched on duplicates.
 */
using System.Collections.Generic;

namespace ZALLATRA.Logic.Utils
{
    public static class DictionaryExtension
    {
        public static bool TryAdd<T1, T2>(
            this IDictionary<T1, T2> dictionary,
            T1 key,
            T2 value)
        {
            if (dictionary.ContainsKey(key))
                return false;
            dictionary.Add(key, value);
            return true;
        }
    }
}
