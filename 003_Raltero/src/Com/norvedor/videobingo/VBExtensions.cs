using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo {
    public static class VBExtensions
    {
        /// <summary>
        /// Shuffle the list using fisher yates algorithm
        /// </summary>
        /// <typeparam name="T">Any item that you would like to shuffle</typeparam>
        /// <param name="ts">List of items which is to be shuffled</param>
        public static void Shuffle<T>(this IList<T> ts)  
        {  
            var count = ts.Count;  
            var last = count - 1;  
            // An empty or one-item list has last <= 0, so nothing is swapped. The final slot needs
            // no pass of its own.
            for (var i = 0; i < last; ++i) 
            {  
                // The integer Range excludes its upper bound, so r falls in [i, count-1]. Allowing
                // r == i keeps every ordering equally likely.
                var r = UnityEngine.Random.Range(i, count);  
                var tmp = ts[i];  
                ts[i] = ts[r];  
                ts[r] = tmp;  
            }  
        } 
    }
}
