/*
 * Plays named sound effects on request. Awake builds a name-to-clip lookup and listens for
 * "PlaySound". Each known name spawns a temporary object with an AudioSource routed to the SFX
 * mixer group, which is destroyed after the clip's length. Unknown names are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using Raltero.Services.AudioManager;
using UnityEngine.Audio;
using Zenject;

public class CardsSoundController : MonoBehaviour {
	
	public string[] clipNames;
	public AudioClip[] clipList;
	
	private Dictionary<string, AudioClip> _clips;

	private AudioMixerGroup _sfxMixerGroup;

	[Inject]
	public void Init(IAudioManagerService audioManagerService)
	{
		// Zenject calls this when injecting. Until then the mixer group is null and sources play
		// without routing.
		_sfxMixerGroup = audioManagerService.GetAudioMixerGroup(AudioChannels.SFXAudioGroup);
	}
	
	private void Awake()
	{
		// Builds the lookup from the two inspector arrays before any "PlaySound" can arrive.
		_clips = clipNames.CreateDictionary(clipList);

		EventManager.RegisterEvent("PlaySound", HandleEvent, 0);
	}
	
	private void HandleEvent(object[] param)
	{
		string name = (string)param[0];
		if(!_clips.ContainsKey(name)) 
		{
            return;
		}
		// Plays at this object's position; volume keeps its default of 1.
		PlayClipAtPoint(_clips[name], transform.position);
	}

	private void OnDestroy()
	{
		EventManager.RemoveEvent("PlaySound", HandleEvent);
	}

	/// <summary>
	/// Plays a clip at a specified position in world space.
	/// </summary>
	/// <param name="clip">Clip to play.</param>
	/// <param name="position">Position in world space.</param>
	/// <param name="volume">Volume of played sound.</param>
	void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1.0f)
	{ 
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
        source.outputAudioMixerGroup = _sfxMixerGroup;
        source.volume = volume;
		source.Play ();
		// Delay is clip length times timeScale, floored at 0.01. For example, a 2 s clip at
		// timeScale 0.5 gives 1 s, and at timeScale 0 gives 0.02 s.
		Object.Destroy(go, clip.length * ((Time.timeScale >= 0.01f) ? Time.timeScale : 0.01f));
	}
}
