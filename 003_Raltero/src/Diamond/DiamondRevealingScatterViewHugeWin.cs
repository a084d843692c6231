/*
 * Defines the sound keys for the diamond scatter views and a Unity view that moves one scatter
 * into place and reveals its award. ShowAtPosition places the view, sets the layer on its whole
 * hierarchy and starts a Vector2 tween on the shared ticker toward a grid centre point, growing
 * the scale as it moves. When the tween ends, the view raises ScatterInPosition. RevealAward fills
 * the visual elements and fires an animator trigger whose state exit raises ScatterRevealed.
 * FadeOut destroys the object when its fade state ends. The nested factory instantiates a scatter
 * prefab chosen by name or by list position.
 */
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using Raltero.Slots.WinPresentation.Features.SpineFeatures;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Diamond
{
    public enum DiamondRevealingScatterSound
    {
        ColumnAlignment,
        BounceHit,
        JackpotWin,
        GrandWin,
        MegaWin,
        SuperWin,
        BigWin,
        HugeWin,
        CoinWin
    }
    public class DiamondRevealingScatterViewHugeWin : MonoBehaviour
    {
        [Inject]
        public void Initialize(ITilesGridInfoModel tilesGridInfo, IAudioSources audioSources, IAudioClipModel audioClipModel, ITicker ticker)
        {
            this.tilesGridInfo = tilesGridInfo;
            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
            this.ticker = ticker;
        }

        /// <summary>
        /// Unhooks a running tween from the ticker and drops all subscribers, so nothing calls into
        /// a destroyed view.
        /// </summary>
        private void OnDestroy()
        {
            if (tween != null)
            {
                ticker.SecondsTicked -= tween.Update;
                tween.Completed -= OnTweenCompleted;
                tween = null;
            }
            ScatterInPosition = null;
            ScatterRevealed = null;
            ScatterDestroyed = null;
        }

        public RevealingScatterVO revealingScatterVO { private get; set; }

        public event System.Action<DiamondRevealingScatterViewHugeWin> ScatterInPosition;
        public event System.Action<DiamondRevealingScatterViewHugeWin> ScatterRevealed;
        public event System.Action<DiamondRevealingScatterViewHugeWin> ScatterDestroyed;

        private void SetLayerRecursively(GameObject obj, int newLayer)
        {
            // Sets the layer on this object and then recurses into every child, so the whole
            // hierarchy ends up on the same layer.
            obj.layer = newLayer;
            foreach (Transform child in obj.transform)
            {
                SetLayerRecursively(child.gameObject, newLayer);
            }
        }

        public void ShowAtPosition(Vector2 startingPosition, int reelIndex)
        {
            transform.position = startingPosition;
            SetLayerRecursively(gameObject, 29);
            ShiftToCenterOfReelX(reelIndex);
        }

        private void ShiftToCenterOfReelX(int reelCoordX)
        {
            uint middleRowRow = 2;
            // The target point comes from GetReelCenterPointWorldPosition called with the value 2.
            var scatterPosition = tilesGridInfo.GetReelCenterPointWorldPosition(middleRowRow);
            tween = new Vector2Tween(transform.position, scatterPosition, GetVerticalSlidingDuration(), VerticalEasingFunc);
            tween.ValueUpdated += (updatedValue)=>
            {
                // Each tween update adds 0.075 to the x and y scale while x is below 2.5. Starting
                // from 1, twenty updates reach 2.5, and growth stops after that.
                if(transform.localScale.x < 2.5f) transform.localScale += new UnityEngine.Vector3(0.075f, 0.075f, 0f);
                transform.position = updatedValue;
            };
            tween.Completed += OnTweenCompleted;
            // The tween advances only while it is subscribed to the ticker. Either
            // OnTweenCompleted or OnDestroy removes it.
            ticker.SecondsTicked += tween.Update;

            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(DiamondRevealingScatterSound.HugeWin));
        }

        private float GetVerticalSlidingDuration()
        {
            // The slide lasts until the time of the sliding curve's last key, so the curve needs
            // at least one key.
            return revealingScatterVO.SlidingCurve.keys[revealingScatterVO.SlidingCurve.keys.Length - 1].time;
        }

        private float VerticalEasingFunc(float value)
        {
            // Multiplying by the duration maps the input onto the curve's time axis. With a last
            // key at 0.8, an input of 0.5 evaluates the curve at 0.4.
            value *= GetVerticalSlidingDuration();
            return revealingScatterVO.SlidingCurve.Evaluate(value);
        }

        private void OnTweenCompleted(float remainingTime)
        {
            ticker.SecondsTicked -= tween.Update;
            tween.Completed -= OnTweenCompleted;
            tween = null;
            // This is raised after the tween is cleared, so handlers see a view that has stopped
            // moving.
            ScatterInPosition?.Invoke(this);
        }

        public void RevealAward(int amount, ScatterAwardType awardType)
        {
            awardAmount = amount;
            this.awardType = awardType;
            SetupElements();
            // The handler is subscribed before the trigger is set, so the state exit that ends the
            // reveal is not missed.
            GetComponent<Animator>().GetBehaviour<AttentionCompletedMechanimEvent>().OnStateExited += OnRevealComplete;
            GetComponent<Animator>().SetTrigger("TriggerBonus");
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.StartRevealing));
        }

        private void SetupElements()
        {
            // Only one of the two labels is active: the multiplier label for multiplier awards and
            // the spins label for any other award type.
            Elements.BonusMultiplierLabel.SetActive(awardType == ScatterAwardType.Multipler);
            Elements.BonusSpinsLabel.SetActive(awardType != ScatterAwardType.Multipler);
            if (awardType == ScatterAwardType.Multipler)
            {
                Elements.GetBonusMultiplierFor(awardAmount).SetActive(true);
                Elements.BonusX.SetActive(true);
            }
            else
            {
                var bonusSpinContainer = Elements.GetBonusSpinFor(awardAmount);
                bonusSpinContainer.SetActive(true);
                // Spin counts of 10 or more also activate the first child of the spins container,
                // for example for an award of 10 or 13.
                if (awardAmount >= 10)
                {
                    bonusSpinContainer = bonusSpinContainer.transform.GetChild(0).gameObject;
                    bonusSpinContainer.SetActive(true);
                }
            }
        }

        private void OnRevealComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            GetComponent<Animator>().GetBehaviour<AttentionCompletedMechanimEvent>().OnStateExited -= OnRevealComplete;
            ScatterRevealed?.Invoke(this);
        }

        public void PlaySoundRevealed()
        {
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.Revealed));
        }

        public void FadeOut()
        {
            GetComponent<Animator>().GetBehaviour<SpineAnimatorEventFade>().OnStateExited += OnFadeOutComplete;
            GetComponent<Animator>().SetTrigger("TriggerFade");
        }

        private void OnFadeOutComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            GetComponent<Animator>().GetBehaviour<SpineAnimatorEventFade>().OnStateExited -= OnFadeOutComplete;
            // Unity defers Destroy to the end of the frame, so ScatterDestroyed still reaches live
            // handlers. OnDestroy then clears the events.
            Destroy(gameObject);
            ScatterDestroyed?.Invoke(this);
        }
        //Private fields..
        private Animator ScattersAnimator;
        private ITilesGridInfoModel tilesGridInfo;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;
        private Vector2Tween tween;
        private int awardAmount;
        private ScatterAwardType awardType;

        //View elements
        public RevealingScatterVisualElements Elements;
        private ITicker ticker;

        public class Factory : IFactory<string, DiamondRevealingScatterViewHugeWin>
        {
            public Factory(List<Symbol> prefab, RevealingScatterVO revealingScatterVO)
            {
                this.prefab = prefab;
                this.revealingScatterVO = revealingScatterVO;
            }

            public DiamondRevealingScatterViewHugeWin Create()
            {
                // This overload always uses the second entry in the prefab list, so the list needs
                // at least two entries.
                var instantiatedPrefab = instantiator.InstantiatePrefab(prefab[1].prefab);
                var view = instantiator.InstantiateComponent<DiamondRevealingScatterViewHugeWin>(instantiatedPrefab);
                view.revealingScatterVO = revealingScatterVO;
                view.Elements = instantiatedPrefab.GetComponent<RevealingScatterVisualElements>();
                return view;
            }
            public DiamondRevealingScatterViewHugeWin Create(string param)
            {
                GameObject prefabValue = null;
                // Takes the first symbol whose name matches exactly. When none matches, it logs a
                // message and returns null, so the caller gets no view.
                foreach (Symbol item in prefab)
                {
                    if (item.name == param)
                    {
                        prefabValue = item.prefab;
                        break;
                    }
                }
                if(prefabValue == null)
                {
                    Debug.Log("Need find right prefab!!!!");
                    return null;
                }
                var instantiatedPrefab = instantiator.InstantiatePrefab(prefabValue);
                var view = instantiator.InstantiateComponent<DiamondRevealingScatterViewHugeWin>(instantiatedPrefab);
                view.revealingScatterVO = revealingScatterVO;
                view.Elements = instantiatedPrefab.GetComponent<RevealingScatterVisualElements>();
                return view;
            }
            public List<Symbol> prefab;
            private RevealingScatterVO revealingScatterVO;
            [Inject]
            private IInstantiator instantiator;
            public string SymbolName = " ";
        }
    }
}
