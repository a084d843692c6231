/*
 * Plays the scene's music, vocals and sound effects, looking clips up in AssetManager by name.
 * Effects go through a pool of at most three AudioSources, which starts with _GameSounds and grows
 * on demand; vocals use the single _Vocals source and music uses _AmbientMusic. A clip marked for
 * ducking lowers every other pooled source and the music while it plays. LowerOtherClipVolume
 * saves their volumes, and DelayedCallback, run as a coroutine for the clip's length, restores
 * them once no ducking clip remains. Init must run first, since it builds the pool and the volume
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class VBAudioController : VBSceneMonoBehaviour
    {
        /// <summary>
        /// Counts _GameSounds, so at most two extra sources are ever added.
        /// </summary>
        public const int MAX_SFX_POOL_SIZE = 3;

        [Inject] public AssetManager assetManager;
        [Inject] private IContainerManager containerManager;
        public AudioSource _AmbientMusic;
        public AudioSource _Vocals;
        public AudioSource _GameSounds;
        public float min_Sfx_Volume;
        public float min_Ambient_Volume;

        private float defaultVolGame;
        private float ambientVolume;
        /// <summary>
        /// Volumes to restore when ducking ends, indexed like sfxAudioSourcePool; filled by the
        /// first ducking clip and cleared when the last one ends.
        /// </summary>
        private List<float> sfxVolume;
        private List<AudioSource> sfxAudioSourcePool;
        /// <summary>
        /// Number of ducking clips still playing. Volumes are saved when it rises to 1 and restored
        /// when it falls to 0.
        /// </summary>
        private int highPriorityClipCount;

        public override void Init()
        {
            // The inspector volume of _GameSounds becomes the volume of new pool sources and the
            // value restored after a volume-specific PlaySound.
            this.defaultVolGame = this._GameSounds.volume;    
            this.sfxAudioSourcePool = new List<AudioSource>() {
                this._GameSounds
            };
            this._AmbientMusic.outputAudioMixerGroup = this.containerManager.GetGameAudioMixerGroup();
            this._Vocals.outputAudioMixerGroup = this.containerManager.GetSFXAudioMixerGroup();
            this._GameSounds.outputAudioMixerGroup = this.containerManager.GetSFXAudioMixerGroup();

            // Vocals and effects start muted until a caller passes false to the pause methods.
            this.PauseVocals(true);
            this.PauseSound(true);

            this.sfxVolume = new List<float>();
            this.highPriorityClipCount = 0;
        }

        private void OnDestroy()
        {
            GameObject.Destroy(_AmbientMusic);
            GameObject.Destroy(_Vocals);
            GameObject.Destroy(_GameSounds);
        }

        public void PlayAmbientMusic()
        {
            AudioAsset themeSong = assetManager.GetAudioAsset(VBAudioList.THEME_MUSIC);
            AudioClip themeSongByte = themeSong.clip;
            _AmbientMusic.volume = themeSong.volume;
            _AmbientMusic.clip = themeSongByte;
            _AmbientMusic.Play();
        }

        public void PlaySound(string clipName, bool loop = false)
        {
            AudioAsset audioAsset = assetManager.GetAudioAsset(clipName);
            if(audioAsset == null || audioAsset.clip == null)
            {
                Debug.LogError("Clip Not Found " + clipName);
                return;
            }

            this.PlaySound(audioAsset.clip, audioAsset.volume, loop, audioAsset.ducking);

            // The call above has already assigned the clip to its source, which
            // LowerOtherClipVolume needs so it can leave that source loud. The coroutine then
            // lifts the ducking after the clip's length.
            if (audioAsset.ducking)
            {
                this.LowerOtherClipVolume(audioAsset.clip);
                StartCoroutine(this.DelayedCallback(audioAsset.clip.length, null, true, audioAsset.clip));
            }
        }

        public void PlaySound(string clipName, Action callback)
        {
            AudioAsset audioAsset = assetManager.GetAudioAsset(clipName);
            if(audioAsset == null || audioAsset.clip == null)
            {
                Debug.LogError("Clip Not Found " + clipName);
                // The callback still runs on a missing clip, so whatever waits on it is not left
                // hanging.
                callback();
                return;
            }

            this.PlaySound(audioAsset.clip, audioAsset.volume, callback, audioAsset.ducking);
        }

        public void PlaySound(string clipName, float volume)
        {            
            AudioSource audioSource = GetAvailableSFXAudioSource();
            audioSource.volume = volume;            

            // Nothing starts playing between this lookup and the one inside the PlaySound call
            // below, so both get the same source, and this restore resets the one that played.
            Action restore = new Action(()=>{
                audioSource.volume = this.defaultVolGame;
            });
            AudioAsset audioAsset = assetManager.GetAudioAsset(clipName);
            if(audioAsset == null || audioAsset.clip == null)
            {
                Debug.LogError("Clip Not Found " + clipName);
                restore();
                return;
            }
            PlaySound(audioAsset.clip, volume, restore, audioAsset.ducking);
        }

        public void PlaySound(AudioClip audioClip, float volume = 1f, bool loop = false, bool isDucking = false)
        {
            AudioSource audioSource = GetAvailableSFXAudioSource();
            audioSource.clip = audioClip;
            audioSource.loop = loop;
            // A ducking clip, or any clip while no ducking is active, plays at its own volume.
            // Otherwise the clip starts at min_Sfx_Volume and its wanted volume is stored for the
            // restore.
            if (highPriorityClipCount == 0 | isDucking)
            {
                audioSource.volume = volume;
            } 
            else 
            {
                // Writes at the source's pool position when an entry exists, else appends. For
                // example, with two saved entries and a newly created third source at index 2, the
                // volume is appended as entry 2.
                if(this.sfxVolume.Count > this.sfxAudioSourcePool.IndexOf(audioSource))
                {
                    this.sfxVolume[this.sfxAudioSourcePool.IndexOf(audioSource)] = volume;
                }
                else
                {
                    this.sfxVolume.Add(volume);
                }                
                audioSource.volume = min_Sfx_Volume;
            }
            audioSource.Play();    
        }

        public void PlaySound(AudioClip audioClip, float volume, Action callback, bool isDucking = false)
        {
             PlaySound(audioClip, volume, false, isDucking);

            if (isDucking) {
                LowerOtherClipVolume(audioClip);
            }

            // Runs the callback after the clip's length and, for a ducking clip, releases its hold
            // on the lowered volumes.
            StartCoroutine( DelayedCallback(audioClip.length, callback, isDucking, audioClip) );
        }

        public void PlayVocal(string clipName)
        {
            AudioAsset audioAsset = assetManager.GetAudioAsset(clipName);
            if(audioAsset == null || audioAsset.clip == null)
            {
                Debug.LogError("Clip Not Found " + clipName);
                return;
            }
            PlayVocal(audioAsset.clip);
        }

        public void PlayVocal(AudioClip audioClip)
        {            
            // All vocals share one source, so assigning a new clip cuts off any vocal still
            // playing.
            _Vocals.clip = audioClip;
            _Vocals.Play();
        }

        public void PlayVocal(string clipName, Action callback)
        {
            AudioAsset audioAsset = assetManager.GetAudioAsset(clipName);
            if(audioAsset == null || audioAsset.clip == null)
            {
                Debug.LogError("Clip Not Found " + clipName);
                callback();
                return;
            }
            PlayVocal(audioAsset.clip, callback);
        }

        public void PlayVocal(AudioClip audioClip, Action callback)
        {
            PlayVocal(audioClip);
            StartCoroutine( DelayedCallback(audioClip.length, callback) );
        }

        /// <summary>
        /// Does nothing unless run with StartCoroutine. The clip is looked up before the delay, and
        /// nothing plays if it is missing.
        /// </summary>
        public IEnumerator PlayVocalDelayed(string clipName, float delay = 0f)
        {
            AudioAsset audioAsset = assetManager.GetAudioAsset(clipName);
            if(audioAsset == null || audioAsset.clip == null)
            {
                Debug.LogError("Clip Not Found " + clipName);
                yield break;
            }
            yield return new WaitForSeconds(delay);
            _Vocals.clip = audioAsset.clip;
            _Vocals.Play();
        }

        public void PlaySoundDelayed(string clipName, float delay = 0f)
        {            
            AudioSource audioSource = GetAvailableSFXAudioSource();
            audioSource.clip = assetManager.GetAudioAsset(clipName).clip;
            audioSource.PlayDelayed(delay);
        }

        public void PlayOneshot(string clipName, float vScale = 1f)
        {
            // PlayOneShot leaves the source's clip field unchanged, so StopSound, which matches on
            // that field, does not stop one-shots.
            var byteAsset = assetManager.GetAudioAsset(clipName).clip;
            AudioSource audioSource = GetAvailableSFXAudioSource();
            audioSource.PlayOneShot(byteAsset, vScale);
        }

        /// <summary>
        /// Mutes instead of pausing, so pooled clips keep advancing while silent; new pool sources
        /// copy the mute state of _GameSounds.
        /// </summary>
        public void PauseSound(bool isPause)
        {            
            for(int i = 0; i < sfxAudioSourcePool.Count; i++)
            {
                sfxAudioSourcePool[i].mute = isPause;
            }
        }

        public void PauseVocals(bool isPause)
        {
            _Vocals.mute = isPause;
        }

        public void PauseMusic(bool isPause)
        {
            if (isPause)
            {
                _AmbientMusic.Pause();
            }
            else
            {
                _AmbientMusic.UnPause();
            }
        }

        public void PlayCalledNumber(BingoNumber bingoNumber)
        {
            // For letter B and number 7 this builds VO_B_7.
            string audioClipName = "VO_" + bingoNumber.letter.ToString() + "_" + bingoNumber.number.ToString();

            VBLog.LeaveBreadcrumb(audioClipName);

            PlayVocal(audioClipName);
        }

        public void StopSound(string clipName, bool isFadeOut = false)
        {
            AudioClip audioClip = assetManager.GetAudioAsset(clipName).clip;
            for(int i = 0; i < sfxAudioSourcePool.Count; i++)
            {
                // Matching is by clip reference, so every pooled source holding this clip is
                // stopped or faded.
                if(sfxAudioSourcePool[i].clip == audioClip)
                {
                    if(isFadeOut)
                    {
                        StartCoroutine(FadeOutAudioVolume(sfxAudioSourcePool[i].volume, 0, sfxAudioSourcePool[i]));
                    }
                    else
                    {
                        sfxAudioSourcePool[i].loop = false;
                        sfxAudioSourcePool[i].Stop();
                    }
                }
            }
        }

        private void OnAudioFadeOutComplete(AudioSource audioSource)
        {
            audioSource.loop = false;
            audioSource.Stop();
        }

        /// <summary>
        /// Lerps the volume from start to end over one second, one step per frame; with a start of
        /// 0.8, the frame at 0.5 seconds sets 0.4. Afterwards the source is stopped and left at the
        /// last volume set.
        /// </summary>
        private IEnumerator FadeOutAudioVolume(float startVolume, float endVolume, AudioSource audioSource)
        {
            var duration = 1f;
            for (var timer = 0f; timer < duration; timer += Time.deltaTime)
            {
                float progress = timer / duration;
                var transValue = Mathf.Lerp(startVolume, endVolume, progress);
                audioSource.volume = transValue;
                yield return null;
 
            }
            OnAudioFadeOutComplete(audioSource);
        }

        private void LowerOtherClipVolume(AudioClip clip) 
        {
            this.highPriorityClipCount ++;

            // Only the first ducking clip saves and lowers volumes, so overlapping ducking clips
            // cannot overwrite the saved values with already-lowered ones.
            if (this.highPriorityClipCount == 1) {
                 for(int i = 0; i < sfxAudioSourcePool.Count; i++)
                 {
                    this.sfxVolume.Add(sfxAudioSourcePool[i].volume);
                    if (sfxAudioSourcePool[i].clip != clip) sfxAudioSourcePool[i].volume = this.min_Sfx_Volume;
                 }

                 this.ambientVolume = this._AmbientMusic.volume;
                 this._AmbientMusic.volume = this.min_Ambient_Volume;
            }
        }

        /// <summary>
        /// Sources added to the pool after the volumes were saved may have no entry in sfxVolume;
        /// those keep their current volume.
        /// </summary>
        private void ResetAllClipVolume(AudioClip clip) 
        {
            for(int i = 0; i < sfxAudioSourcePool.Count; i++)
            {
                if (sfxAudioSourcePool[i].clip != clip && i < this.sfxVolume.Count) sfxAudioSourcePool[i].volume = this.sfxVolume[i];
            }

            // Clearing the list lets the next first ducking clip save fresh volumes.
            this._AmbientMusic.volume = this.ambientVolume;
            this.sfxVolume.Clear();
        }

        private IEnumerator DelayedCallback(float time, Action callback = null, bool isDucking = false, AudioClip clip = null) 
        {
            yield return new WaitForSeconds(time);

            // The callback runs before ducking is released.
            if (callback != null) callback();

            if (isDucking) {
                this.highPriorityClipCount --;
                // Counting down with <= 0 means the last ducking clip to finish restores the
                // volumes.
                if (this.highPriorityClipCount <= 0) this.ResetAllClipVolume(clip);
            }
        }

        private AudioSource GetAvailableSFXAudioSource()
        {
            AudioSource audioSource = this._GameSounds;
            // Walks the pool while the current source is busy, adding a source when the index
            // passes the pool's end. If all three are playing, the third is returned, and callers
            // that assign a clip replace what it was playing. With only _GameSounds busy, i=1 adds
            // a second source and returns it.
            for(int i = 1; audioSource.isPlaying && i < MAX_SFX_POOL_SIZE; i++)
            {
                if(i < sfxAudioSourcePool.Count)
                {
                    audioSource = sfxAudioSourcePool[i];                    
                }
                else
                {
                    AudioSource newAudioSouce = this._GameSounds.gameObject.AddComponent<AudioSource>();
                    newAudioSouce.volume = this.defaultVolGame;
                    newAudioSouce.mute = this._GameSounds.mute;
                    newAudioSouce.outputAudioMixerGroup = this.containerManager.GetSFXAudioMixerGroup();
                    sfxAudioSourcePool.Add(newAudioSouce);
                    audioSource = newAudioSouce;
                }               
            }
            return audioSource;
        }
    }
}
