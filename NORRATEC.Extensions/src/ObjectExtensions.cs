/*
 * General extension helpers for any value: a range check using the default comparer, argument
 * guards that return the value for chaining, wrapping a value as a one-element sequence, and a
 * null-or-empty test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NORRATEC.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Bounds are exclusive unless inclusive is set: 5.IsBetween(1, 5) is false, but
        /// 5.IsBetween(1, 5, true) is true.
        /// </summary>
        public static bool IsBetween<T>(this T item, T start, T end, bool inclusive = false)
        {
            return inclusive
                ? Comparer<T>.Default.Compare(item, start) >= 0 && Comparer<T>.Default.Compare(item, end) <= 0
                : Comparer<T>.Default.Compare(item, start) > 0 && Comparer<T>.Default.Compare(item, end) < 0;
        }

        public static T Guard<T>(this T value, string paramName, string? message = null) =>
            value.Guard(v => v is null, paramName, message);

        public static T Guard<T>(this T value, Func<T, bool> predicate, string paramName, string? message = null)
        {
            _ = predicate ?? throw new ArgumentNullException(nameof(predicate));
            // Any true predicate, not only a null check, raises ArgumentNullException, with
            // "Precondition not met." when no message is given.
            if (predicate(value)) throw new ArgumentNullException(paramName, message ?? "Precondition not met.");
            return value;
        }

        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        public static bool IsNullOrEmpty(this object data)
        {
            return data switch
            {
                string dataAsString => string.IsNullOrEmpty(dataAsString),
                IEnumerable dataAsEnumerable => !dataAsEnumerable.Cast<object>().Any(),
                null => true,
                _ => false,
            };
        }
    }
}
