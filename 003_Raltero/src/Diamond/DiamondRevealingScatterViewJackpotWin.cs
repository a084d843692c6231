/*
 * Moves one jackpot-win scatter symbol from its tile to the middle of the reels and then reveals
 * its award. The nested Factory builds instances from Symbol prefabs through Zenject, attaching
 * this component, the shared RevealingScatterVO and the prefab's visual elements. ShowAtPosition
 * starts a ticker-driven slide that raises ScatterInPosition when it finishes. RevealAward
 * switches on the matching award objects, fires the TriggerBonus animation and raises
 * ScatterRevealed when that state exits. FadeOut fires TriggerFade, then destroys the object and
 * raises ScatterDestroyed. Each animation or tween handler detaches itself when its event arrives.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using Raltero.Slots.WinPresentation.Features.SpineFeatures;
using Raltero.Slots.WinTiersSystem;
using UnityEngine;
using Between.Unity;
using Zenject;

namespace Diamond
{
    public class DiamondRevealingScatterViewJackpotWin : MonoBehaviour
    {
        private Animator ScattersAnimator;

        /// <summary>
        /// Only the factory sets this. It supplies the sliding curve that sets the duration and
        /// easing of the move.
        /// </summary>
        public RevealingScatterVO revealingScatterVO
        {
            private get;
            set;
        }

        private ITilesGridInfoModel tilesGridInfo;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;
        private Vector2Tween tween;

        private int awardAmount;
        private ScatterAwardType awardType;

        public RevealingScatterVisualElements Elements;

        private ITicker ticker;

        [Inject]
        public void Initialize(ITilesGridInfoModel tilesGridInfo, IAudioSources audioSources, IAudioClipModel audioClipModel, ITicker ticker)
        {
            this.tilesGridInfo = tilesGridInfo;
            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
            this.ticker = ticker;
        }

        public event Action<DiamondRevealingScatterViewJackpotWin> ScatterInPosition;
        public event Action<DiamondRevealingScatterViewJackpotWin> ScatterRevealed;
        public event Action<DiamondRevealingScatterViewJackpotWin> ScatterDestroyed;

        /// <summary>
        /// Clearing the events on destroy drops every subscriber, so the destroyed view no longer
        /// references their handlers.
        /// </summary>
        private void OnDestroy()
        {
            ScatterInPosition = null;
            ScatterRevealed = null;
            ScatterDestroyed = null;
        }

        public class Factory : IFactory<string, DiamondRevealingScatterViewJackpotWin>
        {
            public List<Symbol> prefab;
            private RevealingScatterVO revealingScatterVO;
            [Inject]
            private IInstantiator instantiator;
            public String SymbolName = " ";

            public Factory(List<Symbol> prefab, RevealingScatterVO revealingScatterVO)
            {
                this.prefab = prefab;
                this.revealingScatterVO = revealingScatterVO;
            }
            /// <summary>
            /// Always uses the second prefab in the list, so it throws when fewer than two symbols
            /// are configured.
            /// </summary>
            public DiamondRevealingScatterViewJackpotWin Create()
            {
                var obj = instantiator.InstantiatePrefab(prefab[1].prefab);
                // InstantiateComponent adds this component to the new object and runs its [Inject]
                // Initialize, which gives the view its grid, audio and ticker services.
                var diamondScatterView = instantiator.InstantiateComponent<DiamondRevealingScatterViewJackpotWin>(obj);
                diamondScatterView.revealingScatterVO = revealingScatterVO;
                diamondScatterView.Elements = obj.GetComponent<RevealingScatterVisualElements>();

                return diamondScatterView;
            }

            /// <summary>
            /// Picks the first Symbol whose name equals param. With no match it logs and returns
            /// null, which callers must handle.
            /// </summary>
            public DiamondRevealingScatterViewJackpotWin Create(string param)
            {
                GameObject symbol = null;
                foreach (var entry in prefab)
                {
                    if (entry.name == param)
                    {
                        symbol = entry.prefab;
                        break;
                    }
                }

                if (symbol == null)
                {
                    Debug.Log("Need find right prefab!!!!");
                    return null;
                }
                GameObject scatter = instantiator.InstantiatePrefab(symbol);
                var diamondScatterView = instantiator.InstantiateComponent<DiamondRevealingScatterViewJackpotWin>(scatter);
                diamondScatterView.revealingScatterVO = revealingScatterVO;
                diamondScatterView.Elements = scatter.GetComponent<RevealingScatterVisualElements>();
                return diamondScatterView;
            }
        }

        /// <summary>
        /// Sets the layer on the object and then, depth first, on every descendant.
        /// </summary>
        private void SetLayerRecursively(GameObject obj, int newLayer)
        {
            obj.layer = newLayer;
            foreach (Transform child in obj.transform)
            {
                SetLayerRecursively(child.gameObject, newLayer);
            }
        }
        public void ShowAtPosition(Vector2 startingPosition, int reelIndex)
        {
            transform.position = startingPosition;
            // Moves the whole hierarchy to layer 29, not just the root, before the slide starts.
            SetLayerRecursively(gameObject, 29);

            ShiftToCenterOfReelX(reelIndex);
        }

        private void ShiftToCenterOfReelX(int reelCoordX)
        {
            // The slide always targets the centre of the reel at grid column 2.
            const uint xCoord = 2;
            Vector2 targetPosition = tilesGridInfo.GetReelCenterPointWorldPosition(xCoord);

            tween = new Vector2Tween(transform.position, targetPosition, GetVerticalSlidingDuration(), VerticalEasingFunc);
            // Scale grows by 0.075 on every tween update while it is below 2.5, so growth depends
            // on how many updates happen, not on elapsed time. Starting from a scale of 1, it
            // stops after about 20 updates.
            tween.ValueUpdated += updatedValue =>
            {
                if (transform.localScale.x < 2.5f)
                {
                    transform.localScale += new Vector3(0.075f, 0.075f, 0);
                }
                transform.position = updatedValue;
            };
            tween.Completed += OnTweenCompleted;
            // The tween advances only while it is subscribed to the ticker; OnTweenCompleted
            // removes this subscription.
            ticker.SecondsTicked += tween.Update;

            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.ShiftIntoPlace));
        }

        /// <summary>
        /// The slide lasts as long as the curve, that is, until the time of its last key. With keys
        /// at 0 and 0.8, the slide takes 0.8 seconds.
        /// </summary>
        private float GetVerticalSlidingDuration()
        {
            return revealingScatterVO.SlidingCurve.keys[revealingScatterVO.SlidingCurve.keys.Length - 1].time;
        }

        private float VerticalEasingFunc(float value)
        {
            // Scaling the input by the curve's length lets an input of 1 sample the last key. With
            // a length of 0.8, an input of 0.5 samples the curve at 0.4.
            value *= GetVerticalSlidingDuration();
            return revealingScatterVO.SlidingCurve.Evaluate(value);
        }

        private void OnTweenCompleted(float remainingTime)
        {
            // Detaching before tween is set to null avoids reading Update from a null reference.
            ticker.SecondsTicked -= tween.Update;
            tween.Completed -= OnTweenCompleted;
            tween = null;

            if (ScatterInPosition != null)
                ScatterInPosition.Invoke(this);
        }

        public void RevealAward(int amount, ScatterAwardType awardType)
        {
            awardAmount = amount;
            this.awardType = awardType;
            SetupElements();
            // The exit handler is attached before TriggerBonus is set, so the end of that
            // animation state reaches OnRevealComplete.
            var MechanimEvent = GetComponent<Animator>().GetBehaviour<AttentionCompletedMechanimEvent>();
            MechanimEvent.OnStateExited += OnRevealComplete;
            GetComponent<Animator>().SetTrigger("TriggerBonus");

            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.StartRevealing));
        }
        /// <summary>
        /// Shows either the multiplier label or the spins label. For 10 or more spins, the first
        /// child of the chosen number object is switched on as well; for 12 spins, both
        /// GetBonusSpinFor(12) and its child 0 are active.
        /// </summary>
        private void SetupElements()
        {
            Elements.BonusMultiplierLabel.SetActive(awardType == ScatterAwardType.Multipler);
            Elements.BonusSpinsLabel.SetActive(awardType != ScatterAwardType.Multipler);

            if (awardType == ScatterAwardType.Multipler)
            {
                Elements.GetBonusMultiplierFor(awardAmount).SetActive(true);
                Elements.BonusX.SetActive(true);
            }
            else
            {
                GameObject go = Elements.GetBonusSpinFor(awardAmount);
                go.SetActive(true);
                if (awardAmount >= 10)
                {
                    go = go.transform.GetChild(0).gameObject;
                    go.SetActive(true);
                }
            }
        }

        private void OnRevealComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var MechanimEvent = GetComponent<Animator>().GetBehaviour<AttentionCompletedMechanimEvent>();
            MechanimEvent.OnStateExited -= OnRevealComplete;

            if (ScatterRevealed != null)
                ScatterRevealed.Invoke(this);
        }

        public void PlaySoundRevealed()
        {
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.Revealed));
        }

        public void FadeOut()
        {
            var MechanimEvent = GetComponent<Animator>().GetBehaviour<SpineAnimatorEventFade>();
            MechanimEvent.OnStateExited += OnFadeOutComplete;
            GetComponent<Animator>().SetTrigger("TriggerFade");
        }

        private void OnFadeOutComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var MechanimEvent = GetComponent<Animator>().GetBehaviour<SpineAnimatorEventFade>();
            MechanimEvent.OnStateExited -= OnFadeOutComplete;
            // Unity delays Destroy until the end of the frame, so ScatterDestroyed subscribers can
            // still use this view.
            Destroy(gameObject);
            if (ScatterDestroyed != null)
                ScatterDestroyed.Invoke(this);
        }
    }
}
