/*
 * Turns show and hide requests into audio changes and events that a view listens to. ShowOnReel
 * pauses the music source, plays the anticipation loop clip on a separate effects source, marks
 * the anticipation model as playing and raises OnShowRequested with the world center of the given
 * reel. Hide reverses each of these steps and raises OnHideRequested. Init must run before either
 * call, since both use the injected sources and models, and Dispose drops every event subscriber.
 */
using System;
using Raltero.Slots.Audio;
using Raltero.Slots.Reels.Models;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Anticipation
{
    public class AnticipationPresentationModel : IDisposable, IAnticipationPresentationModel
    {
        public event Action<Vector2> OnShowRequested;
        public event Action OnHideRequested;

        private ITilesGridInfoModel tilesModel;
        private IAudioClipModel audioModel;
        private IAudioSource sfx;
        private IAudioSource bgm;
        private IAnticipationModel anticipationModel;

        [Inject]
        public void Init(ITilesGridInfoModel tilesModel, IAudioSources audioSources, IAudioClipModel audioModel, IAnticipationModel anticipationModel)
        {
            this.tilesModel = tilesModel;
            this.audioModel = audioModel;
            this.bgm = audioSources.Music;
            this.sfx = audioSources.GetIndependentAudioSource(null);
            this.anticipationModel = anticipationModel;
        }

        public void ShowOnReel(uint reelIndex)
        {
            bgm.Pause();
            // Whether the clip repeats comes from the anticipation model; Hide turns looping off
            // again before stopping the source.
            sfx.loop = anticipationModel.AnticipationAudioClipLooped;
            sfx.clip = audioModel.GetAudioClip(AnticipationSFX.AnticipationLoop);
            sfx.Play();
            anticipationModel.Playing = true;
            OnShowRequested?.Invoke(tilesModel.GetReelCenterPointWorldPosition(reelIndex));
        }

        public void Hide()
        {
            bgm.UnPause();
            sfx.loop = false;
            sfx.Stop();
            anticipationModel.Playing = false;
            OnHideRequested?.Invoke();
        }

        public void Dispose()
        {
            OnShowRequested = null;
            OnHideRequested = null;
        }
    }
}
