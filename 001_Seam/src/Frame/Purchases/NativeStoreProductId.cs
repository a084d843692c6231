/*
 * Pairs a product id with a platform store name, translated from a fixed key set.
 */
using System.Collections.Generic;

namespace Frame.Purchases
{
    public class NativeStoreProductId
    {
        public readonly string Id;
        public readonly string NativeStore;
        
        private static readonly Dictionary<string, string> _storesDictionary = new Dictionary<string, string> {
            {"APP_STORE", "AppleAppStore"},
            {"GOOGLE_PLAY", "GooglePlay"},
            {"AMAZON", "AmazonApps"}
        };

        public NativeStoreProductId(string id, string nativeStore)
        {
            Id = id;
            // For example, "GOOGLE_PLAY" becomes "GooglePlay". Any key outside the three entries
            // makes the indexer throw KeyNotFoundException.
            NativeStore = _storesDictionary[nativeStore];
        }
    }
}
