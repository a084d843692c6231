/*
 * Overlays animated bonus pieces on the reels in response to events from the revealing-scatter
 * container model, tracking each piece through Moving, InPosition, Revealing and Revealed. A slide
 * request creates a view and hides the matching reel tile; the first piece in a round also fades
 * in a dark overlay. When every tracked piece reaches InPosition the container model is told so.
 * Once every piece is Revealed, a ticker-driven timer waits, then all pieces fade out, the list is
 * cleared, the model is notified and the overlay fades out.
 */
using System.Collections.Generic;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.ChristmasMagic
{
    public class BonusesController : MonoBehaviour
    {
        /// <summary>
        /// Animator bool parameter set to false on a tile that is hidden under a sliding bonus
        /// piece.
        /// </summary>
        [SerializeField] private string tileShowParameter;
        [SerializeField] private float fadeInTime = 1.0f;
        [SerializeField] private float fadeOutTime = 1.0f;
        private IRevealingScatterContainerPM revealingScatterContainerPM;
        private IFactory<RevealingScatterView> revealingScatterFactory;
        private IFactory<BackgroundParticlesView> backgroundParticlesFactory;
        private IFactory<SolidDarkOverlayView> darkOverlayViewFactory;
        private RevealingScatterVO revealingScatterVO;
        private IVisibleStoppedTilesModel visibleStoppedTilesModel;
        private ITicker ticker;
        private AudioClip clipToResume;
        /// <summary>
        /// One entry per bonus piece shown in the current round. It is emptied after the round's
        /// fade-out, so an empty list marks the start of a new round.
        /// </summary>
        private List<BonusInfo> bonusInfos = new List<BonusInfo>();
        private TimerTween destroyWaitTimer;
        private BackgroundParticlesView backgroundParticlesView;
        private SolidDarkOverlayView darkOverlayView;

        /// <summary>
        /// Pairs a bonus view with its reel, so later events keyed either by reel or by view can
        /// find and update its state.
        /// </summary>
        internal class BonusInfo
        {
            public RevealingScatterView bonusView;
            public int reelIndex;
            public BonusState state;
        }

        internal enum BonusState
        {
            Moving, InPosition, Revealing, Revealed
        }

        [Inject]
        public void Initialize(
            IRevealingScatterContainerPM revealingScatterContainerPM,
            IFactory<RevealingScatterView> factory,
            RevealingScatterVO revealingScatterVO,
            IFactory<SolidDarkOverlayView> darkOverlayView,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            ITicker ticker)
        {
            this.revealingScatterFactory = factory;
            this.revealingScatterContainerPM = revealingScatterContainerPM;
            this.revealingScatterContainerPM.MoveScatterFromPosition += SlideBonus;
            this.revealingScatterContainerPM.RevealScatter += RevealBonus;
            this.revealingScatterVO = revealingScatterVO;
            this.darkOverlayViewFactory = darkOverlayView;
            this.visibleStoppedTilesModel = visibleStoppedTilesModel;
            this.ticker = ticker;
        }

        public void SlideBonus(Vector2 startPosition, int reelIndex)
        {
            RevealingScatterView scatterView = revealingScatterFactory.Create();
            scatterView.ScatterInPosition += OnBonusSlideCompleted;
            scatterView.ShowAtPosition(startPosition, reelIndex);
            // Only the first piece of a round triggers the fade-in, because the list is checked
            // before this piece is added.
            if (bonusInfos.Count < 1)
            {
                DarkOverlayFadeIn();
            }
            // The piece is added in the Moving state, so AllBonusesInState(InPosition) stays false
            // until this piece also finishes sliding.
            AddBonusInfo(scatterView, reelIndex);
            HideBonusTile(startPosition, reelIndex);
        }

        public void RevealBonus(int reelIndex, ScatterInfo scatterInfo)
        {
            // Looks up the first tracked piece on this reel. The reveal handler is subscribed here
            // rather than at creation, so reveal completion is heard only for pieces that were
            // asked to reveal.
            BonusInfo bonusInfo = GetBonusInfo(reelIndex);
            bonusInfo.state = BonusState.Revealing;
            bonusInfo.bonusView.ScatterRevealed += OnBonusRevealed;
            bonusInfo.bonusView.RevealAward(scatterInfo.AwardAmount, scatterInfo.AwardType);
        }

        private void HideBonusTile(Vector2 tilePosition, int reelIndex)
        {
            List<ITileView> tilesInReel = visibleStoppedTilesModel.GetTilesOnReel(reelIndex);
            for (int i = 0; i < tilesInReel.Count; i++)
            {
                ITileView tile = tilesInReel[i];
                // Unity's Vector2 equality is approximate, so a tile matches when its position
                // lies within a tiny tolerance of the slide start point.
                if (tile.GlobalPosition == tilePosition)
                {
                    tile.Visible(false);
                    tile.TileAnimator.Animator.SetBool(tileShowParameter, false);
                }
            }
        }

        private void AddBonusInfo(RevealingScatterView bonusView, int reelIndex)
        {
            BonusInfo info = new BonusInfo();
            info.bonusView = bonusView;
            info.reelIndex = reelIndex;
            info.state = BonusState.Moving;
            bonusInfos.Add(info);
        }

        private BonusInfo GetBonusInfo(int reelIndex) => bonusInfos.Find(x => x.reelIndex == reelIndex);

        /// <summary>
        /// Compares by reference, matching the exact view instance that raised the event.
        /// </summary>
        private BonusInfo GetBonusInfo(RevealingScatterView bonusView) => bonusInfos.Find(x => (object)x.bonusView == (object)bonusView);

        private void OnBonusSlideCompleted(RevealingScatterView bonusView)
        {
            bonusView.ScatterInPosition -= OnBonusSlideCompleted;
            SetBonusState(bonusView, BonusState.InPosition);
            // Pieces that are still moving keep this false, so ScattersInPosition is sent once the
            // last slide of the round finishes.
            if (AllBonusesInState(BonusState.InPosition))
            {
                revealingScatterContainerPM.ScattersInPosition();
            }
        }

        private void SetBonusState(RevealingScatterView bonusView, BonusState newState) => GetBonusInfo(bonusView).state = newState;

        /// <summary>
        /// Returns true for an empty list, since no entry can fail the check.
        /// </summary>
        private bool AllBonusesInState(BonusState state)
        {
            for (int i = 0; i < bonusInfos.Count; i++)
            {
                if (bonusInfos[i].state != state)
                {
                    return false;
                }
            }
            return true;
        }

        private void OnBonusRevealed(RevealingScatterView bonusView)
        {
            bonusView.ScatterRevealed -= OnBonusRevealed;
            SetBonusState(bonusView, BonusState.Revealed);
            if (AllBonusesInState(BonusState.Revealed))
            {
                WaitToDestroy();
            }
        }

        private void WaitToDestroy()
        {
            // The timer advances through the ticker's SecondsTicked event and raises Completed
            // after the configured dispose delay. Both subscriptions are removed in the completion
            // handler, so the timer stops being updated.
            destroyWaitTimer = new TimerTween(revealingScatterVO.TimeToWaitToDispose);
            destroyWaitTimer.Completed += OnWaitToDestroyCompleted;
            ticker.SecondsTicked += destroyWaitTimer.Update;
        }

        private void OnWaitToDestroyCompleted(float timeRemaining)
        {
            ticker.SecondsTicked -= destroyWaitTimer.Update;
            destroyWaitTimer.Completed -= OnWaitToDestroyCompleted;
            destroyWaitTimer = null;
            DestroyElements();
        }

        private void DestroyElements()
        {
            for (int i = 0; i < bonusInfos.Count; i++)
            {
                bonusInfos[i].bonusView.FadeOut();
            }
            // The list is cleared before ScattersCompleted, so it is already empty when the
            // container model is notified.
            bonusInfos.Clear();
            revealingScatterContainerPM.ScattersCompleted();
            DarkOverlayFadeOut();
        }

        private void DarkOverlayFadeIn()
        {
            // The overlay view is created once and reused in later rounds.
            if (darkOverlayView == null)
            {
                darkOverlayView = darkOverlayViewFactory.Create();
            }
            darkOverlayView.FadeIn(fadeInTime);
        }

        private void DarkOverlayFadeOut()
        {
            darkOverlayView.FadeOut(fadeOutTime);
        }
    }
}
