/*
 * Plays named sound effects requested through BingoPlayAudioEvent, and fades a music source up or
 * down when the bingo state model asks to show or close the progression. Zenject calls Init, which
 * builds the name-to-clip map, registers the event listener, fetches the SFX and music mixer
 * groups, subscribes to the progression events and routes the scene's listener source and the
 * music source to their groups. Start schedules the sibling "Ambient Audio" to start one second
 * later. When pausesMusic is set, each effect sends BingoPauseMusicEvent to pause the bingo music
 * and resumes it after the clip's length.
 */
using Games.CalneVel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

public class BingoUISoundController : MonoBehaviour , IBingoEventListener
{
    IBingoStateModel _bingoStateModel = null;
    public AudioSource musicAudioSource = null;
    /// <summary>
    /// Names paired with clipList to build _clips; a sound is requested by one of these names.
    /// </summary>
    public string[] clipNames = null;
    public AudioClip[] clipList = null;
    /// <summary>
    /// When true, every effect pauses the bingo music while it plays.
    /// </summary>
    public bool pausesMusic = false;
    Dictionary<string, AudioClip> _clips = null;

    AudioMixerGroup _sfxMixerGroup;
    AudioMixerGroup _musicMixerGroup;

    [Inject]
    public void Init(IBingoStateModel bingoStateModel, Raltero.Services.AudioManager.IAudioManagerService audioManagerService)
    {
        _bingoStateModel = bingoStateModel;

        _clips = ListExtensions.CreateDictionary<AudioClip>(clipNames, clipList);

        // Registered under the full type name of BingoPlayAudioEvent; CleanupListeners detaches
        // with the same key.
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, typeof(BingoPlayAudioEvent).ToString());

        _sfxMixerGroup = audioManagerService.GetAudioMixerGroup(Raltero.Services.AudioManager.AudioChannels.SFXAudioGroup);

        _musicMixerGroup = audioManagerService.GetAudioMixerGroup(Raltero.Services.AudioManager.AudioChannels.MusicAudioGroup);

        // Both handlers are removed again in OnDestroy.
        _bingoStateModel.CloseProgressionRequested += Event_CloseProgression;
        _bingoStateModel.ShowProgressionRequested += Event_ShowProgression;

        // Must run after the mixer groups are fetched, because it assigns _sfxMixerGroup to the
        // listener's AudioSource.
        SetNGUIAudioSourceChannel();

        if (musicAudioSource != null)
        {
            musicAudioSource.outputAudioMixerGroup = _musicMixerGroup;
        }
    }

    // There isn't any way to add a listener to a camera, so this is a horrible hack so that 
    // the audio listener on the camera uses the SFX audio channel instead of the master.
    void SetNGUIAudioSourceChannel()
    {
        // If several listeners exist, only the one returned here is routed.
        AudioListener audioListener = FindObjectOfType<AudioListener>();

        // If there isn't an audiolistener already trying to add one to the first camera in the scene.
        if (audioListener == null)
        {
            Camera mainCamera = Camera.main;
            if (mainCamera == null)
            {
                mainCamera = FindObjectOfType<Camera>();
            }

            if (mainCamera != null)
            {
                audioListener = mainCamera.gameObject.AddComponent<AudioListener>();
            }
        }

        // if there is an audiolistener make sure it has an audiosource component on it and is using the sfx channel.

        if (audioListener != null)
        {
            var ngUIAudioSource = audioListener.GetComponent<AudioSource>();
            if (ngUIAudioSource == null)
            {
                ngUIAudioSource = audioListener.gameObject.AddComponent<AudioSource>();
            }
            ngUIAudioSource.outputAudioMixerGroup = _sfxMixerGroup;
        }
    }

    void Start()
    {
        Invoke("CheckAmbientPlaying", 1.0f);
    }

    void OnDestroy()
    {
        _bingoStateModel.CloseProgressionRequested -= Event_CloseProgression;
        _bingoStateModel.ShowProgressionRequested -= Event_ShowProgression;
    }

    void Event_CloseProgression()
    {
        if (musicAudioSource == null)
        {
            return;
        }
        // StopCoroutine by name only stops coroutines that were started by name, so both handlers
        // use the string form; stopping first keeps two fades from fighting over the volume.
        StopCoroutine("FadeMusic");
        // Closing the progression fades the music back up to full volume; showing it fades down to
        // 0.
        StartCoroutine("FadeMusic", 1.0f);
    }

    void Event_ShowProgression()
    {
        if (musicAudioSource == null)
        {
            return;
        }
        StopCoroutine("FadeMusic");
        StartCoroutine("FadeMusic", 0.0f);
    }

    /// <summary>
    /// Changes volume by 0.5 per second, so a full fade between 0 and 1 takes about two seconds.
    /// Fading down leaves the source playing silently; only fading up calls Play.
    /// </summary>
    IEnumerator FadeMusic(float targetVolume)
    {
        if (musicAudioSource.volume < targetVolume)
        {
            if (!musicAudioSource.isPlaying)
            {
                musicAudioSource.Play();
            }
            while (musicAudioSource.volume < targetVolume)
            {
                musicAudioSource.volume += Time.deltaTime * 0.5f;
                yield return null;
            }
        }
        else
        {
            while (musicAudioSource.volume > targetVolume)
            {
                musicAudioSource.volume -= Time.deltaTime * 0.5f;
                yield return null;
            }
        }
        // The loop can overshoot on its last frame, so the exact target is set at the end.
        musicAudioSource.volume = targetVolume;
    }

    void CheckAmbientPlaying()
    {
        // Transform.Find on the parent searches only the parent's direct children by name, meaning
        // this object's siblings.
        var softAudio = this.transform.parent.Find("Ambient Audio");

        if (softAudio != null)
        {
            softAudio.gameObject.GetComponent<AudioSource>().outputAudioMixerGroup = _musicMixerGroup;
            softAudio.gameObject.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Names not in _clips are ignored. A delay of 0 plays now; any other delay runs a coroutine
    /// that waits and calls back here with 0.
    /// </summary>
    private void PlaySoundTypeWithDelay(string clipType, float delay)
    {
        if (!_clips.ContainsKey(clipType))
        {
            return;
        }

        if (delay == 0.0f)
        {
            if (pausesMusic)
            {
                // Cancelling the pending unpause lets the latest clip's length decide when the
                // music resumes: a 3 s clip at t=0 and then a 0.5 s clip at t=1 resume the music
                // at t=1.5.
                CancelInvoke("UnpauseMusic");
                SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseMusicEvent(true));
            }
            PlayClipAtPoint(this._clips[clipType], transform.position, 1.0f);
            if (pausesMusic)
            {
                Invoke("UnpauseMusic", _clips[clipType].length);
            }
        }

        else
        {
            StartCoroutine(PlaySoundType(clipType, delay));
        }
    }

    private IEnumerator PlaySoundType(string clipType, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySoundTypeWithDelay(clipType, 0.0f);
    }

    private void UnpauseMusic()
    {
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseMusicEvent(false));
    }

    /// <summary>
    /// Plays the clip on a temporary GameObject routed to the SFX group, so the effect is heard
    /// through the SFX mixer.
    /// </summary>
    public void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1.0f)
    {
        GameObject tempGO = new GameObject("One shot audio")
        {
            transform = { position = position }
        };

        AudioSource aSource = (AudioSource)tempGO.AddComponent(typeof(AudioSource));
        aSource.clip = clip;
        aSource.outputAudioMixerGroup = _sfxMixerGroup;
        aSource.volume = volume;
        aSource.Play();
        // The destroy delay is clip length times timeScale, with timeScale floored at 0.01: a 2 s
        // clip at timeScale 0.5 gives 1 s, and at timeScale 0 it gives 0.02 s.
        Destroy(tempGO, clip.length * ((Time.timeScale >= 0.01f) ? Time.timeScale : 0.01f));
    }

    #region IBingoEventListener implementation
    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoPlayAudioEvent))
        {
            BingoPlayAudioEvent playAudioEvent = (BingoPlayAudioEvent)evt;
            PlaySoundTypeWithDelay(playAudioEvent.SoundClip, playAudioEvent.Delay);
        }
        // Returns false whether or not the event was handled.
        return false;
    }

    public bool CleanupListeners()
    {
        // Skips detaching when no event manager exists.
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, typeof(BingoPlayAudioEvent).ToString());
        }
        return true;
    }
    #endregion
}
