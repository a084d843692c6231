/*
 * A MonoBehaviour that passes each public call to the injected controller, so playing and stopping
 * audio only needs a string Id. Init must be called by Zenject before any other method, because
 * every method uses the controller that Init stores. UniRx polls the two public volume fields.
 * When one changes, from the Inspector, from other code, or from PlayMusic and PlaySecondaryMusic
 * writing back a configured volume, the new value goes to the controller. The controller applies
 * it as a multiplier on that music source's configured volume.
 */
using UniRx;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Audio
{
    public class AnimationDrivenAudioPlayer : MonoBehaviour
    {
        #region Public Properties

        /// <summary>
        /// This is a multiplier, not an absolute volume. PlayMusic overwrites it with the clip's
        /// configured volume, and the watcher set up in Init then passes that value to
        /// ChangeMusicVolume.
        /// </summary>
        public float MusicVolume = 1;
        public float SecondaryMusicVolume = 1;

        #endregion Public Properties


        #region Private Fields

        private IAnimationDrivenAudioPlayerController _audioPlayerController;

        #endregion Private Fields


        #region Public Methods

        /// <summary>
        /// Zenject calls this on injection. The volume watchers poll every frame, so a field change
        /// reaches the controller on a later frame, not when the field is assigned.
        /// </summary>
        [Inject]
        public void Init(IAnimationDrivenAudioPlayerController audioPlayerController)
        {
            _audioPlayerController = audioPlayerController;

            this.ObserveEveryValueChanged(x => x.MusicVolume).Subscribe(ChangeMusicVolume);
            this.ObserveEveryValueChanged(x => x.SecondaryMusicVolume).Subscribe(ChangeSecondaryMusicVolume);
        }

        public void PlayAudioClip(string id)
        {
            _audioPlayerController.PlayOneShotClip(id);
        }

        public void PlayAudioClipLoop(string id)
        {
            _audioPlayerController.PlayAudioClipLoop(id);
        }

        /// <summary>
        /// The returned configured volume is stored in MusicVolume, so the watcher applies it again
        /// as a multiplier if it differs from the previous value.
        /// </summary>
        public void PlayMusic(string id)
        {
            MusicVolume = _audioPlayerController.PlayMusic(id);
        }

        /// <summary>
        /// MusicVolume and the source's current volume stay as they are. Only the clip and its
        /// ConfiguredVolume change.
        /// </summary>
        public void PlayMusicWithoutChangingVolume(string id)
        {
            _audioPlayerController.PlayMusicWithoutChangingVolume(id);
        }

        /// <summary>
        /// Works the same way as PlayMusic, but for the secondary music source and
        /// SecondaryMusicVolume.
        /// </summary>
        public void PlaySecondaryMusic(string id)
        {
            SecondaryMusicVolume = _audioPlayerController.PlaySecondaryMusic(id);
        }

        public void StopAudioClip()
        {
            _audioPlayerController.StopAudioClip();
        }

        public void StopMusic()
        {
            _audioPlayerController.StopMusic();
        }

        public void StopSecondaryMusic()
        {
            _audioPlayerController.StopSecondaryMusic();
        }

        /// <summary>
        /// Besides being called directly, this is the subscriber the MusicVolume watcher calls.
        /// </summary>
        public void ChangeMusicVolume(float volume)
        {
            _audioPlayerController.ChangeMusicVolume(volume);
        }

        public void ChangeSecondaryMusicVolume(float volume)
        {
            _audioPlayerController.ChangeSecondaryMusicVolume(volume);
        }

        public void PlayIndependentAudioClipLoop(string id)
        {
            _audioPlayerController.PlayIndependentAudioClipLoop(id);
        }

        public void StopIndependentAudioClipLoop(string id)
        {
            _audioPlayerController.StopIndependentAudioClipLoop(id);
        }

        public void StopAllIndependentAudioClipLoops()
        {
            _audioPlayerController.StopAllIndependentAudioClipLoops();
        }

        #endregion Public Methods
    }
}
