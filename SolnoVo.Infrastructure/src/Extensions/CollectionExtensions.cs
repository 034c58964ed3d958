/*
 * Helpers for null-tolerant checks and bulk changes on sequences and collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolnoVo.Infrastructure.Extensions
{
    public static class CollectionExtensions
    {
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> source)
        {
            // Null and empty both give false; Any reads at most one element.
            return source != null && source.Any();
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // items is copied with ToList first, so a sequence built over the collection being
            // changed is fully read before any Add; a null items throws.
            foreach (var item in items.ToList()) collection.Add(item);
        }

        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // Each item removes one matching element, so two equal items remove two copies.
            foreach (var item in items.ToList()) collection.Remove(item);
        }

        /// <summary>
        /// Runs the action on the value unless it is null.
        /// </summary>
        public static void IfIsNotNull<T>(this T value, Action<T> action) where T : class
        {
            if (value != null) action(value);
        }
    }
}
