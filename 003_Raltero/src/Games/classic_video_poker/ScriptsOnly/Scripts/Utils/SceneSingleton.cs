using UnityEngine;
using System;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Utils
{

/// <summary>
/// a SceneSingleton can only exist in the scene it is created in. it does not carry from scene to scene. handy for things like managers whose state is tied directly to their scene.
/// </summary>
public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// Also cleared in OnDestroy, so Exists turns false once the owning object is destroyed with
	/// its scene.
	/// </summary>
	public static T _Instance;
	public static T Instance
	{
		get
		{
			// Accessing Instance creates a new GameObject carrying T when none exists, so any call
			// can spawn the object.
			if (_Instance == null)
				_Instance = (T)Convert.ChangeType(new GameObject(typeof(T).Name).AddComponent(typeof(T)), typeof(T));

			return _Instance;
		}		
	}

	public static bool Exists
	{
		get { return _Instance != null; }
	}

	
	protected virtual void Awake()
	{
		if (_Instance == null)
			_Instance = this as T;

		// make sure there is only ever one instance of this singleton
		if (_Instance != this)
		{
			// A second copy destroys its whole GameObject, including any other components on it.
			Debug.LogError("Multiple instances of " + typeof(T).Name + " were created!");
			DestroyImmediate(gameObject);
		}
	}

	
	protected virtual void OnDestroy()
	{
		if (_Instance == this)
			_Instance = null;
	}
}
}
