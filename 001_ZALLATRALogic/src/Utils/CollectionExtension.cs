using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALLATRA.Logic.Utils
{
    /// <summary>
    /// Helpers for lists, arrays and collections. Null arguments are only tolerated where a method
    /// checks for them.
    /// </summary>
    public static class CollectionExtension
    {
        /// <summary>
        /// Does nothing when either argument is null, so callers can pass an optional sequence
        /// without checking it first.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> source)
        {
            if (target == null || source == null)
                return;
            foreach (var element in source)
                target.Add(element);
        }

        /// <summary>
        /// Runs the action on each item in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items) => !items.Any();

        /// <summary>
        /// Builds a new list in reverse order and leaves the source unchanged.
        /// </summary>
        public static ICollection<T> Inverse<T>(this ICollection<T> items)
        {
            var invertedCollection = new List<T>(items.Count);
            for (int i = items.Count - 1; i >= 0; i--)
                invertedCollection.Add(items.ElementAt(i));
            return invertedCollection;
        }

        /// <summary>
        ///     Gets whether item is first in the specified collection.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="collection">The collection of items.</param>
        /// <param name="item">The reference item.</param>
        /// <returns>true if item is first in the specified collection.</returns>
        public static bool IsFirst<T>(this IList<T> collection, T item)
        {
            return collection.IndexOf(item) == 0;
        }

        /// <summary>
        ///     Gets whether item is last in the specified collection.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="collection">The collection of items.</param>
        /// <param name="item">The reference item.</param>
        /// <returns>true if item is last in the specified collection.</returns>
        public static bool IsLast<T>(this IList<T> collection, T item)
        {
            // IndexOf finds the first equal item. For a value that also appears earlier, this is
            // true only if that first match is the last element.
            return collection.IndexOf(item) == collection.Count - 1;
        }

        /// <summary>
        ///     Gets whether item is first in the specified collection.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="collection">The collection of items.</param>
        /// <param name="item">The reference item.</param>
        /// <returns>true if item is first in the specified collection.</returns>
        public static bool IsFirst<T>(this T[] collection, T item)
        {
            // Copies the array into a new list on every call.
            return collection.ToList().IndexOf(item) == 0;
        }

        /// <summary>
        ///     Gets whether item is last in the specified collection.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="collection">The collection of items.</param>
        /// <param name="item">The reference item.</param>
        /// <returns>true if item is last in the specified collection.</returns>
        public static bool IsLast<T>(this T[] collection, T item)
        {
            return collection.ToList().IndexOf(item) == collection.Length - 1;
        }

        /// <summary>
        ///     Moves an item in a collection.
        /// </summary>
        /// <typeparam name="T">The reference item.</typeparam>
        /// <param name="collection">The collection of items.</param>
        /// <param name="oldIndex">The old item index.</param>
        /// <param name="newIndex">The new item index.</param>
        public static void Move<T>(this IList<T> collection, int oldIndex, int newIndex)
        {
            // Both indices are checked against the current count. newIndex is the position in the
            // final list, so [a,b,c] with Move(0, 2) gives [b,c,a].
            if (oldIndex < 0 || oldIndex >= collection.Count)
                throw new ArgumentOutOfRangeException(nameof(oldIndex), oldIndex,
                    $@"Must be >= 0 and < {collection.Count}");
            if (newIndex < 0 || newIndex >= collection.Count)
                throw new ArgumentOutOfRangeException(nameof(newIndex), newIndex,
                    $@"Must be >= 0 and < {collection.Count}");

            // Read the item before RemoveAt, because removal shifts every later element down one
            // place.
            var item = collection[oldIndex];
            collection.RemoveAt(oldIndex);
            collection.Insert(newIndex, item);
        }

        /// <summary>
        ///     Overrides all items of target collection with source collection.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="items">The target collection of items.</param>
        /// <param name="newItems">The source collection of items.</param>
        public static void ReplaceAll<T>(this ICollection<T> items, IEnumerable<T> newItems)
        {
            // newItems is enumerated only after Clear. A lazy query over this same collection
            // therefore adds nothing, and a null newItems leaves the collection empty.
            items.Clear();
            items.AddRange(newItems);
        }
    }
}
