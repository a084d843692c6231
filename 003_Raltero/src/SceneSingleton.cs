using UnityEngine;
using System;


// Note: This is a supplementary component written in the Singleton mode for exposing Unity API. Do not instantiate this class with the new keyword
public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// lazy loading
	/// </summary>
	public static T Instance {
		get {
			// Create a new instance if it is empty
			if (_Instance == null) {
				// AddComponent runs Awake at once on an active object, so Awake has already set
				// _Instance; the cast and store here repeat it.
				_Instance = (T)Convert.ChangeType (new GameObject (typeof(T).Name).AddComponent (typeof(T)), typeof(T));
			}
			return _Instance;
		}
	}
	public static bool Exists {
		get {
			return _Instance != null;
		}
	}

	public static T _Instance;

	protected virtual void Awake ()
	{		
		if (_Instance == null)
			_Instance = this as T;
		// A second copy destroys its whole GameObject, not just the component, so only the first
		// instance survives.
		if (_Instance != this)
			DestroyImmediate (this.gameObject);
	}

	protected virtual void OnDestroy ()
	{
		// Only the live instance clears the field; destroying a duplicate leaves the first one
		// registered.
		if (_Instance == this)
			_Instance = null;
	}
}	
