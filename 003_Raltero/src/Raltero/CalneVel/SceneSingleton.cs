using UnityEngine;

namespace Raltero.CalneVel
{
    /// <summary>
    /// Generic Singleton
    /// </summary>
    /// <typeparam name="T">Type for data structure</typeparam>
    public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// Instance of type T, creates a new one if it doesn't exist
        /// </summary>
        public static T Instance
        {
            get
            {
                // Unity's overloaded == treats a destroyed component as null, so after the object
                // is destroyed a new instance is created on the next access.
                if (_Instance == null)
                {
                    //If we don't have an Instance at this point, create a new GameObject
                    //Required for classes that initialize this way
                    _Instance = new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
                }
                return _Instance;
            }
        }

        public static bool Exists
        {
            get
            {
                // This never creates an instance. It is the way to check for an instance without
                // triggering the auto-creation in Instance.
                return (_Instance != null);
            }
        }

        protected virtual void Awake()
        {
            //Set null singletons to the current instance
            if (_Instance == null)
            {
                _Instance = this as T;
            }
            //else if the instance isn't this one, destroy this GameObject
            //It shouldn't cause any issues since this should be a null or existing Singleton
            if (_Instance != this)
            {
                // A second copy in the scene destroys its own GameObject at once, so its other
                // components are removed along with it.
                DestroyImmediate(gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            if (_Instance == this)
            {
                // Only the current instance clears the static reference. Destroying a duplicate
                // leaves the existing instance in place.
                _Instance = null;
            }
        }

        public static T _Instance;
    }
}
