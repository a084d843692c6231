// Stand-in for the Unity AOT build of Json.NET (Newtonsoft.Json.Aot): the EnumerableExtensions.ForEach helper.
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Aot
{
    public static class EnumerableExtensions
    {
        /// <summary>Runs the action on every item in order.</summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}
