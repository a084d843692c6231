using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using Raltero.Services.AudioManager;
using Zenject;

/// <summary>
/// Listens for ball picks, bingo and bonus-bingo wins and named audio requests, and voices them
/// through one-shot sources routed to the SFX mixer group.
/// </summary>
public class BingoVocalCaller : MonoBehaviour, IBingoEventListener
{
    public float timeBetweenClips = 0.2f;
    /// <summary>
    /// Used for ball calls and bingo clips; named sound cues play at 1.0 instead.
    /// </summary>
    private float clipVolume = 5f;

    // These arrays will be filled with the vocal clips. 
    public AudioClip[] audio_numbers;
    public AudioClip[] audio_letters;
    public AudioClip[] bingo_clips;
    public AudioClip bonus_bingo_clip;

    /// <summary>
    /// Paired by index with general_clips to build the name-to-clip lookup used by
    /// BingoPlayAudioEvent.
    /// </summary>
    public string[] general_clip_names;
    public AudioClip[] general_clips;

    /// <summary>
    /// Kept in fields so the PlayCallAudio coroutine, which takes no arguments, can read them; a
    /// letter beyond audio_letters keeps the previous call's letter clip.
    /// </summary>
    private AudioClip letterClip;
    private AudioClip numberClip;

    private Dictionary<string, AudioClip> genClips;

    private AudioMixerGroup sfxMixerGroup;
    #region Zenject

    [Inject]
    public void Init(IAudioManagerService audioManagerService)
    {
        // Needs to run before any clip plays; until then sfxMixerGroup is null on every one-shot
        // source.
        sfxMixerGroup = audioManagerService.GetAudioMixerGroup(Raltero.Services.AudioManager.AudioChannels.SFXAudioGroup);
    }

    #endregion

    // Use this for initialization
    void Awake()
    {
        BingoEventManager.Instance.AddListener(this, typeof(BingoBallPickEvent).Name);
        BingoEventManager.Instance.AddListener(this, typeof(BingoGotBingoEvent).Name);
        BingoEventManager.Instance.AddListener(this, typeof(BingoGotBonusBingoEvent).Name);
        BingoEventManager.Instance.AddListener(this, typeof(BingoGameFinishedEvent).Name);

        // Built before the BingoPlayAudioEvent listener is added, so a cue never arrives while
        // genClips is still null.
        genClips = general_clip_names.CreateDictionary(general_clips);

        BingoEventManager.Instance.AddListener(this, typeof(BingoPlayAudioEvent).Name);
    }

    // Called when a ball is selected
    public void CallBall(BingoBall ballPicked)
    {
        // Get the letter of the ball to know which letter is called over the PA
        int letter = (int)ballPicked.Letter;
        // Letters past the end of audio_letters, such as ERROR, are skipped instead of throwing.
        if (letter < audio_letters.Length)
        {
            letterClip = audio_letters[letter];
        }

        // Number clip to be played when the ball is picked.
        numberClip = audio_numbers[ballPicked.Number - 1];

        // Started by name, so StopCoroutine("PlayCallAudio") can cancel a call in progress.
        StartCoroutine("PlayCallAudio");
    }

    IEnumerator PlayCallAudio()
    {
        // The number clip waits for the letter clip plus timeBetweenClips, e.g. a 0.5 s letter
        // gives a 0.7 s gap before the number.
        if (letterClip != null)
        {
            PlayClipAtPoint(letterClip, Vector3.zero, clipVolume);
            yield return new WaitForSeconds(letterClip.length + timeBetweenClips);
        }

        PlayClipAtPoint(numberClip, Vector3.zero, clipVolume);
    }

    // Called when someone gets a bingo
    void CallBingo(BingoGotBingoEvent evt)
    {
        // BingoStyle is 1-based: 1 selects bingo_clips[0] and "Bingo".
        int testBingoNumber = evt.BingoStyle;

        // Index order matches the bingo styles; styles at or beyond bingo_clips.Length all use the
        // last entry, "MegaBingo".
        string[] audioBingoTextType = { "Bingo", "DoubleBingo", "TripleBingo", "MegaBingo" };

        // We want to display the proper VO for getting a certain style of Bingo
        if (testBingoNumber < bingo_clips.Length)
        {
            PlayClipAtPoint(bingo_clips[testBingoNumber - 1], Vector3.zero, clipVolume);

            // Queue up LCD style VO clips
            BingoEventManager.Instance.TriggerEvent(new BingoPlayAudioEvent(audioBingoTextType[testBingoNumber - 1]));
        }
        else
        {
            PlayClipAtPoint(bingo_clips[bingo_clips.Length - 1], Vector3.zero, clipVolume);

            // Queue up LCD style VO clips
            BingoEventManager.Instance.TriggerEvent(new BingoPlayAudioEvent(audioBingoTextType[3]));
        }
    }

    // Called when someone gets a Bonus Bingo
    void CallBonusBingo()
    {
        PlayClipAtPoint(bonus_bingo_clip, Vector3.zero, clipVolume);

        // Queue up LCD style VO clips
        BingoEventManager.Instance.TriggerEvent(new BingoPlayAudioEvent("BonusBingo"));
    }

    // This plays sound types that can have a delay
    void PlaySoundTypeWithDelay(string clipType, float delay)
    {
        // Unknown cue names are silently ignored.
        if (!genClips.ContainsKey(clipType))
            return;

        // A zero delay plays at once rather than waiting a frame in a coroutine.
        if (delay == 0.0F)
        {
            PlayClipAtPoint(genClips[clipType], transform.position, 1.0F);
        }

        else
        {
            StartCoroutine(PlaySoundType(clipType, delay));
        }
    }

    //PlaysSoundTypes
    IEnumerator PlaySoundType(string clipType, float delay)
    {
        yield return new WaitForSeconds(delay);

        PlayClipAtPoint(genClips[clipType], this.transform.position, 1.0F);
    }

    // On destruction, remove ourself from the event managing listenerList
    void OnDestroy()
    {
        CleanupListeners();
    }

    // We are making our own PlayClip because you cannot change the volume of PlayClipAtPoint object
    // Play a One Shot Audio source for the purposes of calling our next number or playing effects
    public void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1.0f)
    {
        // Each call makes its own GameObject, so overlapping clips never cut each other off.
        GameObject go = new GameObject("One shot audio");
        go.transform.position = position;
        AudioSource asource = (AudioSource)go.AddComponent(typeof(AudioSource));
        asource.clip = clip;
        asource.outputAudioMixerGroup = sfxMixerGroup;
        asource.volume = volume;
        asource.Play();

        // The destroy time follows Time.timeScale, floored at 0.01 so a paused game still frees
        // the object; e.g. a 2 s clip at timeScale 0.5 is removed after 1 s.
        float timeToRemove = clip.length;
        if (Time.timeScale >= 0.01f)
        {
            timeToRemove *= Time.timeScale;
        }
        else
        {
            timeToRemove *= 0.01f;
        }

        Destroy(go, timeToRemove);
    }

    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoBallPickEvent))
        {
            BingoBallPickEvent bpe = (BingoBallPickEvent)evt;
            {
                    // Numberless special balls have no number clip, and only events asking for a
                    // call are voiced.
                    if (!bpe.BallPicked.Numberless)
                    if (bpe.CallBall)
                    CallBall(bpe.BallPicked);
            }
        }
        else if (evt.GetType() == typeof(BingoGotBingoEvent))
        {
            BingoGotBingoEvent bpe = (BingoGotBingoEvent)evt;
            CallBingo(bpe);
        }
        else if (evt.GetType() == typeof(BingoGotBonusBingoEvent))
        {
            CallBonusBingo();
        }
        else if (evt.GetType() == typeof(BingoPlayAudioEvent))
        {
            BingoPlayAudioEvent playEvt = (BingoPlayAudioEvent)evt;
            PlaySoundTypeWithDelay(playEvt.SoundClip, playEvt.Delay);
        }

        // Always false, whichever event arrived.
        return false;
    }

    public bool CleanupListeners()
    {
        // During scene teardown the manager may already be gone; Instance is only touched when it
        // still exists.
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            // Cleanup all the events that we are listening to on Destroy.
            BingoEventManager.Instance.DetachListener(this, typeof(BingoBallPickEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoGotBingoEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoGotBonusBingoEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoGameFinishedEvent).Name);
            BingoEventManager.Instance.DetachListener(this, typeof(BingoPlayAudioEvent).Name);
        }
        return true;
    }
}
