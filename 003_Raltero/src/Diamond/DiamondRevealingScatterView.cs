/*
 * A scatter symbol shown over the reels flies to the middle reel, reveals an award and fades out,
 * reporting each stage through an event. ShowAtPosition starts a curve-eased tween driven by the
 * ticker and raises ScatterInPosition when the tween ends. RevealAward turns on the award labels
 * and raises ScatterRevealed when the animator's attention state exits. FadeOut waits for the fade
 * state to exit, then destroys the object and raises ScatterDestroyed. The nested Factory builds
 * views from symbol prefabs and gives each one the shared reveal settings and its visual elements.
 */
namespace Diamond
{
    using System;
    using System.Collections.Generic;
    using Between.Unity;
    using Raltero.Slots.Animation;
    using Raltero.Slots.Audio;
    using Raltero.Slots.Debug;
    using Raltero.Slots.GameFeatures.RevealingScatter;
    using Raltero.Slots.Reels.Models;
    using Raltero.Slots.Tiles;
    using Raltero.Slots.WinPresentation.Features.SpineFeatures;
    using UnityEngine;
    using Zenject;

    public class DiamondRevealingScatterView : MonoBehaviour
    {
        private Animator ScattersAnimator;

        public event Action<DiamondRevealingScatterView> ScatterInPosition;
        public event Action<DiamondRevealingScatterView> ScatterRevealed;
        public event Action<DiamondRevealingScatterView> ScatterDestroyed;
        private ITilesGridInfoModel tilesGridInfo;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;

        private Vector2Tween tween;
        private int awardAmount;
        private ScatterAwardType awardType;

        public RevealingScatterVisualElements Elements;
        /// <summary>
        /// Set by the factory before any animation starts. Its sliding curve gives both the tween's
        /// duration and its easing.
        /// </summary>
        public RevealingScatterVO revealingScatterVO { private get; set; }

        private ITicker ticker;

        [Inject]
        public void Initialize(ITilesGridInfoModel tilesGridInfo, IAudioSources audioSources, IAudioClipModel audioClipModel, ITicker ticker)
        {
            this.tilesGridInfo = tilesGridInfo;
            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
            this.ticker = ticker;
        }

        private void OnDestroy()
        {
            ScatterInPosition = null;
            ScatterRevealed = null;
            ScatterDestroyed = null;
        }

        /// <summary>
        /// Sets the layer on the object and on every descendant, depth-first, because children do
        /// not inherit a GameObject's layer.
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
            SetLayerRecursively(transform.gameObject, 29);
            ShiftToCenterOfReelX(reelIndex);
        }
        
        private void ShiftToCenterOfReelX(int reelCoordX)
        {
            // The tween always ends at the world-space center of reel index 2.
            var reelIndex = 2;
            var endPosition = tilesGridInfo.GetReelCenterPointWorldPosition((uint)reelIndex);
            
            tween = new Vector2Tween(transform.position, endPosition, GetVerticalSlidingDuration(), VerticalEasingFunc);
            // Each tween update adds 0.075 to the x and y scale until x reaches 2.5. Starting from
            // a scale of 1, that takes about 20 updates, and growth is counted per update, not per
            // second.
            tween.ValueUpdated += updatedValue =>
            {
                if (transform.localScale.x < 2.5f)
                {
                    transform.localScale += new Vector3(0.075f, 0.075f, 0);
                }
                transform.position = updatedValue;
            };
            tween.Completed += OnTweenCompleted;
            // The tween advances only while it is subscribed to the ticker, and OnTweenCompleted
            // removes this subscription.
            ticker.SecondsTicked += tween.Update;
            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(DiamondRevealingScatterSound.BigWin));
        }

        /// <summary>
        /// The duration is the time of the curve's last key, for example 1.5 if the final key sits
        /// at t = 1.5. The curve needs at least one key.
        /// </summary>
        private float GetVerticalSlidingDuration()
        {
            return revealingScatterVO.SlidingCurve.keys[revealingScatterVO.SlidingCurve.keys.Length - 1].time;
        }

        /// <summary>
        /// Scales the incoming progress by the curve's duration. With a duration of 1.5, an input
        /// of 0.5 samples the curve at 0.75.
        /// </summary>
        private float VerticalEasingFunc(float value)
        {
            value *= GetVerticalSlidingDuration();
            return revealingScatterVO.SlidingCurve.Evaluate(value);
        }

        /// <summary>
        /// Unhooks from the ticker and the tween before dropping it, so a finished tween is not
        /// updated again.
        /// </summary>
        private void OnTweenCompleted(float remainingTime)
        {
            ticker.SecondsTicked -= tween.Update;
            tween.Completed -= OnTweenCompleted;

            tween = null;

            if (ScatterInPosition != null)
            {
                ScatterInPosition(this);
            }
        }

        public void RevealAward(int amount, ScatterAwardType awardType)
        {
            this.awardAmount = amount;
            this.awardType = awardType;

            SetupElements();

            // The handler is attached before the trigger fires, so the exit from the attention
            // state is not missed. It needs an Animator with an AttentionCompletedMechanimEvent
            // behaviour.
            GetComponent<Animator>().GetBehaviour<AttentionCompletedMechanimEvent>().OnStateExited += OnRevealComplete;
            GetComponent<Animator>().SetTrigger("TriggerBonus");

            audioSources.SoundEffects.PlayOneShot(audioClipModel.GetAudioClip(RevealingScatterSound.StartRevealing));
        }

        /// <summary>
        /// A Multipler award shows the multiplier label, the object for its amount and the X sign.
        /// Any other type shows the spins label and the object for the amount.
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
                var obj = Elements.GetBonusSpinFor(awardAmount);
                obj.SetActive(true);

                // Amounts of 10 or more also turn on the first child of the spin-count object,
                // while 9 does not.
                if (awardAmount >= 10)
                {
                    obj = obj.transform.GetChild(0).gameObject;
                    obj.SetActive(true);
                }
            }
        }

        private void OnRevealComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            GetComponent<Animator>().GetBehaviour<AttentionCompletedMechanimEvent>().OnStateExited -= OnRevealComplete;

            if (ScatterRevealed != null)
            {
                ScatterRevealed(this);
            }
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

            // Unity destroys the object at the end of the frame, so raising ScatterDestroyed
            // afterwards still passes listeners a live component.
            Destroy(gameObject);

            if (ScatterDestroyed != null)
            {
                ScatterDestroyed(this);
            }
        }


        /// <summary>
        /// Builds a view by instantiating a symbol prefab through Zenject and adding this
        /// component, which has its Initialize injected. It then sets the reveal settings and
        /// visual elements the view needs.
        /// </summary>
        public class Factory : IFactory<string, DiamondRevealingScatterView>
        {
            public string SymbolName = " ";
            public List<Symbol> prefab;
            private RevealingScatterVO revealingScatterVO;
            
            public Factory(List<Symbol> prefab, RevealingScatterVO revealingScatterVO)
            {
                this.prefab = prefab;
                this.revealingScatterVO = revealingScatterVO;
            }

            /// <summary>
            /// Filled by field injection after construction, so Create must not be called before
            /// the factory has been injected.
            /// </summary>
            [Inject]
            private IInstantiator instantiator;
            
            public DiamondRevealingScatterView Create()
            {
                // The parameterless overload always uses the second entry, so the list needs at
                // least two symbols.
                var view = instantiator.InstantiatePrefab(prefab[1].prefab);
                var go = instantiator.InstantiateComponent<DiamondRevealingScatterView>(view);
          
                go.revealingScatterVO = revealingScatterVO;
                go.Elements = view.GetComponent<RevealingScatterVisualElements>();

                return go;
            }

            public DiamondRevealingScatterView Create(string param)
            {
                
                GameObject prefabPath = null;
                // The first symbol whose name equals the parameter is used. If none matches, the
                // method logs and returns null, which callers must handle.
                foreach (var VARIABLE in prefab)
                {
                    if (VARIABLE.name == param)
                    {
                        prefabPath = VARIABLE.prefab;
                        break;
                    }
                }

                if (prefabPath == null)
                {
                    Debug.Log("Need find right prefab!!!!");
                    return null;
                }
                
                var view = instantiator.InstantiatePrefab(prefabPath);
                var go = instantiator.InstantiateComponent<DiamondRevealingScatterView>(view);
          
                go.revealingScatterVO = revealingScatterVO;
                go.Elements = view.GetComponent<RevealingScatterVisualElements>();

                return go;
            }
        }
    }
}
