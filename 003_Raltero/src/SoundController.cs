/*
 * Plays named clips in response to string events on EventManager, all routed through the SFX mixer
 * group from the injected audio service. "PlaySound" plays a one-shot clip, with an optional
 * delay. "PlaySoundLooping" starts a looping clip on a new GameObject with the given name.
 * "StopSoundLooping" finds that object by name and destroys it, with an optional fade. Clip names
 * not in the map are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

public class SoundController : MonoBehaviour
{
    public string[] clipNames = null;
    public AudioClip[] clipList = null;
    private Dictionary<string, AudioClip> _clips = null;

    private AudioMixerGroup sfxMixerGroup;

    [Inject]
    public void Init(Raltero.Services.AudioManager.IAudioManagerService audioManagerService)
    {
        sfxMixerGroup = audioManagerService.GetAudioMixerGroup(Raltero.Services.AudioManager.AudioChannels.SFXAudioGroup);
    }

    private void Awake()
    {
        _clips = ListExtensions.CreateDictionary<AudioClip>(clipNames, clipList);
        EventManager.RegisterEvent("PlaySound", Event_PlaySound);
        EventManager.RegisterEvent("PlaySoundLooping", Event_PlaySoundLooping);
        EventManager.RegisterEvent("StopSoundLooping", Event_StopSoundLooping);
    }

    private void Event_PlaySoundLooping(object[] param)
    {
        // param[0] is the clip name and param[1] is the object name. StopSoundLooping later finds
        // the object by that name through GameObject.Find, which returns only an active object
        // and, when names repeat, just one of them.
        if (!_clips.ContainsKey((string)param[0]))
        {
            return;
        }
        PlayClipAt(_clips[(string)param[0]], (string)param[1]);
    }

    private void Event_StopSoundLooping(object[] param)
    {
        GameObject soundObject = GameObject.Find((string)param[0]);
        float fadeTime = 0.0f;
        if (param.Length > 1)
        {
            // The optional fade time must be a boxed float; unboxing an int or a double here
            // throws.
            fadeTime = (float)param[1];
        }
        if (soundObject)
        {
            if (fadeTime > Mathf.Epsilon)
            {
                StartCoroutine(FadeSound(soundObject.GetComponent<AudioSource>(), fadeTime));
            }
            // The destroy delay equals the fade time, so the object is removed as the fade ends,
            // or right away when there is no fade.
            Destroy(soundObject, fadeTime);
        }
    }

    private void Event_PlaySound(object[] param)
    {
        if (param.Length > 1)
        {
            // A second parameter is the delay in seconds and must also be a boxed float.
            StartCoroutine(PlaySoundTypeWithDelay((string)param[0], (float)param[1]));
        }
        else
        {
            PlaySoundType((string)param[0]);
        }
    }

    private IEnumerator PlaySoundTypeWithDelay(string clipType, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySoundType(clipType);
    }

    private void PlaySoundType(string clipType)
    {
        if (!_clips.ContainsKey(clipType))
        {
            return;
        }

        PlayClipAtPoint(this._clips[clipType], transform.position, 1.0f);
    }

    private void PlayClipAt(AudioClip clip, string name)
    {
        AudioSource source = new GameObject(name)
        {
            transform = { position = transform.position }
        }.AddComponent<AudioSource>();
        source.clip = clip;
        source.outputAudioMixerGroup = sfxMixerGroup;
        source.loop = true;
        source.Play();
    }

    public void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1.0f)
    {
        GameObject tempGO = new GameObject("One shot audio")
        {
            transform = { position = position }
        };

        AudioSource aSource = (AudioSource) tempGO.AddComponent(typeof (AudioSource));
        aSource.clip = clip;

        aSource.outputAudioMixerGroup = sfxMixerGroup;

        aSource.volume = volume;
        aSource.Play();

        // Same lifetime rule as in BingoUISoundController: clip length times timeScale, with
        // timeScale floored at 0.01.
        Destroy(tempGO, clip.length * ((Time.timeScale >= 0.01f) ? Time.timeScale : 0.01f));
    }

    private IEnumerator FadeSound(AudioSource src, float time)
    {
        float start = Time.time;
        float end = start + time;
        while (Time.time < end && src != null)
        {
            // Fades from 1 to 0 whatever the starting volume; halfway through a 2 s fade the
            // volume is 0.5. The loop also ends if the source is destroyed.
            src.volume = Mathf.Lerp(1.0f, 0.0f, Mathf.InverseLerp(start, end, Time.time));
            yield return new WaitForEndOfFrame();
        }
    }
}
