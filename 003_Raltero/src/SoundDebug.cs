/*
 * Mutes the audio listener in the editor while SoundOff is set, rechecked each frame, and keeps
 * its object across scene loads.
 */
using UnityEngine;

public class SoundDebug : MonoBehaviour {
	public bool SoundOff = false;
	
	void Start () {
		if (Application.isEditor) {
			if (SoundOff && Application.isEditor) {
				AudioListener.volume = 0;
			}
		}
	}
	
	void Update () {
		if (Application.isEditor) {
			AudioListener.volume = (SoundOff) ? 0.0f : 1.0f;
		}
	}
	
	void Awake ()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
}
