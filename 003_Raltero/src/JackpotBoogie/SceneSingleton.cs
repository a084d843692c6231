/*
 * Gives one component per type a static Instance. Reading it creates a new GameObject carrying the
 * component if none is registered, while Exists checks without creating, and destroying the
 * registered object clears the slot.
 */
using UnityEngine;

namespace JackpotBoogie
{
	public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = System.Convert.ChangeType(new GameObject(typeof(T).Name).AddComponent(typeof(T)),typeof(T)) as T;

                return _Instance;
            }
        }

        public static bool Exists
        {
            get  {  return _Instance != null;  }
        }

        protected virtual void Awake()
        {
            if (_Instance == null)
                _Instance = this as T;
            // A later copy destroys its whole GameObject, so duplicates placed in a scene
            // disappear on Awake.
            if (_Instance != this)
            {
                Debug.LogError("Multiple instances of " + typeof(T).Name + " were created!");
                DestroyImmediate(this.gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            if (_Instance == this)
                _Instance = null;
        }

        public static T _Instance;
    }
}
