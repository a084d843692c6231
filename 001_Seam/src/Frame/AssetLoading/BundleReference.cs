using UnityEngine;

namespace Frame.AssetLoading
{
    // AssetBundle wrapper handling a reference counter for unloading purposes
    public class BundleReference
    {
        public readonly AssetBundle Bundle;
        public int ReferenceCount { get; private set; }
        /// <summary>
        /// Zero or below counts as ready, so extra RemoveReference calls leave the bundle
        /// unloadable rather than failing.
        /// </summary>
        public bool ReadyToUnload => ReferenceCount <= 0;

        private bool
            _unloadAllLoadedObjectsRequested; // By default we shouldn't unload all loaded objects unless requested

        public BundleReference(AssetBundle bundle, int references = 1)
        {
            Bundle = bundle;
            ReferenceCount = references;
            _unloadAllLoadedObjectsRequested = false;
        }

        public void AddReference()
        {
            ReferenceCount++;
        }

        public void RemoveReference()
        {
            ReferenceCount--;
        }

        public bool UnloadBundle(
            bool
                unloadAllLoadedObjects =
                    false) // If any of the calls to unload specified to unload all objects, we'll unload all the objects when all references are gone
        {
            // The flag is sticky: once any caller asks to unload all objects, the final unload
            // will do so even if later callers pass false.
            _unloadAllLoadedObjectsRequested |= unloadAllLoadedObjects;
            // With references still held, the request is only recorded and false is returned; the
            // caller must call again after the last RemoveReference.
            if (ReferenceCount <= 0)
            {
                Bundle.Unload(_unloadAllLoadedObjectsRequested);
                return true;
            }
            return false;
        }
    }
}
