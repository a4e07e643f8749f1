/*
 * Extension methods that shuffle a list in place and pick one random element, giving the type's
 * default for a null or empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NameGenerator.DataProviderService
{
    public static class ListExtension
    {
        private static Random rng = new Random();

        /// <summary>
        /// Fisher–Yates shuffle from the end: each position n swaps with a random index in 0..n, so
        /// three items take two swaps.
        /// </summary>
        public static void RandomizeOrder<T>(this IList<T> list)
        {
            var n = list.Count;
            while (n > 1)
            {
                n--;
                var k = rng.Next(n + 1);
                var value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        public static T RandomOrDefault<T>(this IList<T> list)
        {
            if (list == null || list.Count == 0)
            {
                return default(T);
            }

            var randomIndex = new Random().Next(list.Count);

            return list[randomIndex];
        }
    }
}
