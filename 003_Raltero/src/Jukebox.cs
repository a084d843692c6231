using System.Collections;
using UnityEngine;

/// <summary>
/// Scene audio player that plays clips by name: one music source that fades between tracks and
/// one source for one-shot effects. The first instance is kept as Inst.
/// </summary>
public class Jukebox : MonoBehaviour
{
	public static Jukebox Inst;

	[SerializeField] private AudioSource musicSource;
	[SerializeField] private AudioSource sfxSource;
	[SerializeField] private AudioClip[] clips;
	[SerializeField] private float musicVolume = 1f;

	private Coroutine _fade;

	void Awake()
	{
		if (Inst == null)
			Inst = this;
	}

	void OnDestroy()
	{
		if (Inst == this)
			Inst = null;
	}

	/// <summary>
	/// Unknown names play nothing. The pitch applies to this and later effects.
	/// </summary>
	public void PlaySFX(string clipName, float pitch = 1f)
	{
		var clip = FindClip(clipName);
		if (clip == null)
			return;
		sfxSource.pitch = pitch;
		sfxSource.PlayOneShot(clip);
	}

	/// <summary>
	/// Fades the current track out and the named one in over fadeTime seconds, looping it.
	/// </summary>
	public void PlayMusic(string clipName, float fadeTime)
	{
		var clip = FindClip(clipName);
		if (clip == null)
			return;
		if (musicSource.clip == clip && musicSource.isPlaying)
			return;
		StartFade(clip, fadeTime);
	}

	/// <summary>
	/// Fades the music out over fadeTime seconds and stops it.
	/// </summary>
	public void PlayNoMusic(float fadeTime)
	{
		StartFade(null, fadeTime);
	}

	private void StartFade(AudioClip next, float fadeTime)
	{
		if (_fade != null)
			StopCoroutine(_fade);
		_fade = StartCoroutine(Fade(next, fadeTime));
	}

	private IEnumerator Fade(AudioClip next, float fadeTime)
	{
		float half = fadeTime * 0.5f;
		if (musicSource.isPlaying)
		{
			float start = musicSource.volume;
			for (float t = 0f; t < half; t += Time.deltaTime)
			{
				musicSource.volume = Mathf.Lerp(start, 0f, t / half);
				yield return null;
			}
			musicSource.Stop();
		}
		musicSource.volume = 0f;
		if (next == null)
		{
			_fade = null;
			yield break;
		}
		musicSource.clip = next;
		musicSource.loop = true;
		musicSource.Play();
		for (float t = 0f; t < half; t += Time.deltaTime)
		{
			musicSource.volume = Mathf.Lerp(0f, musicVolume, t / half);
			yield return null;
		}
		musicSource.volume = musicVolume;
		_fade = null;
	}

	private AudioClip FindClip(string clipName)
	{
		foreach (var clip in clips)
		{
			if (clip != null && clip.name == clipName)
				return clip;
		}
		return null;
	}
}
