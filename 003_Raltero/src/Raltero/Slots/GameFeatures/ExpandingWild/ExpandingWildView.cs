/*
 * A wild's on-screen piece: placed on a tile, it slides to a point below its reel and then plays
 * its expand animation. ShowAtPosition starts a tween that Update advances each frame; when the
 * tween ends the view triggers the expand state and raises ExpansionCompleted once the animator
 * enters it. Destroy removes the object immediately or after a fade-out state ends, and views come
 * from the nested factory.
 */
using System;
using Between.Unity;
using Raltero.Slots.Animation;
using Raltero.Slots.Reels.Models;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.ExpandingWild
{
    public class ExpandingWildView : MonoBehaviour 
    {
        public event Action<ExpandingWildView> ExpansionCompleted;

        protected ITilesGridInfoModel tilesGridInfo;

        private Vector2Tween expansionTween;

        private AnimationCurve verticalSlidingCurve;

        private int reelIndex;

        [Inject]
        public virtual void OnPostInject(ITilesGridInfoModel tilesGridInfo, ExpandingWildVO vo)
        {
            this.tilesGridInfo = tilesGridInfo;
            verticalSlidingCurve = vo.SlidingCurve;
        }

        public virtual void ShowAtPosition(Vector2 reelCoords)
        {
            transform.position = tilesGridInfo.GetTileWorldPosition(reelCoords);
            ShiftToCenterOfReelX((int)reelCoords.x);
            reelIndex = (int) reelCoords.x;
        }

        private void ShiftToCenterOfReelX(int ReelCoordX)
        {
            Vector2 destination = tilesGridInfo.GetTileWorldPosition(new Vector2(ReelCoordX, 0));
            // Example: a row-0 tile at (5, 3) with tile height 2 gives an origin of (5, 0), one
            // and a half tiles below that tile.
            Vector2 expansionOrigin = new Vector2(destination.x, destination.y - tilesGridInfo.GetTileHeight() * 1.5f);
            expansionTween = new Vector2Tween(transform.position, expansionOrigin, GetVerticalSlidingDuration(), VerticalEasingFunc);
            expansionTween.ValueUpdated += (updatedValue) => { transform.position = updatedValue; };
            expansionTween.Completed += OnTweenCompleted;

            //play animation
            GetComponent<Animator>().SetTrigger("TriggerAttention");
        }

        public int ReelIndex
        {
            get { return reelIndex; }
        }
    
        private float GetVerticalSlidingDuration()
        {
            // Needs at least one key; the last key's time is used as the tween's duration.
            return verticalSlidingCurve.keys[verticalSlidingCurve.keys.Length - 1].time;
        }

        private float VerticalEasingFunc(float value)
        {
            // Scales the input by the curve length before evaluating: with a curve ending at 0.8,
            // an input of 0.5 reads the curve at 0.4.
            value *= GetVerticalSlidingDuration();
            return verticalSlidingCurve.Evaluate(value);
        }

        private void OnTweenCompleted(float remainingTime)
        {
            expansionTween.Completed -= OnTweenCompleted;
            // The handler is attached to the animator's ExpandingWildAnimationEvent behaviour and
            // removes itself, so each expansion reports once.
            GetComponent<Animator>().GetBehaviour<ExpandingWildAnimationEvent>().OnStateEntered += OnExpansionCompleted;
            GetComponent<Animator>().SetTrigger("TriggerExpand");
        }

        private void OnExpansionCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            GetComponent<Animator>().GetBehaviour<ExpandingWildAnimationEvent>().OnStateEntered -= OnExpansionCompleted;
            // Invoked without a null check, so the owner must subscribe before the expand state is
            // reached.
            ExpansionCompleted(this);
        }

        public void Destroy(bool fade = false)
        {
            if (fade)
            {
                GetComponent<Animator>().GetBehaviour<ExpandingWildFadeOutCompleteAnimationEvent>().OnStateExited += OnFadeOutComplete;
                GetComponent<Animator>().SetTrigger("TriggerFade");
            }
            else
            {
                // With a GameObject argument this resolves to Unity's static Object.Destroy, not
                // this method.
                Destroy(gameObject);
            }
        }

        private void OnFadeOutComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            GetComponent<Animator>().GetBehaviour<ExpandingWildFadeOutCompleteAnimationEvent>().OnStateExited -= OnFadeOutComplete;
            Destroy(false);
        }

        public void Update()
        {
            if (expansionTween != null)
            {
                expansionTween.Update(Time.deltaTime);
            }
        }

        public class Factory : IFactory<ExpandingWildView>
        {
            private GameObject prefab;

            [Inject]
            private IInstantiator instantiator;

            public Factory(GameObject prefab)
            {
                this.prefab = prefab;
            }

            public ExpandingWildView Create()
            {
                // Instantiates the prefab, then adds a fresh ExpandingWildView to it through
                // Zenject so its injection runs before Create returns.
                return instantiator.InstantiateComponent<ExpandingWildView>(instantiator.InstantiatePrefab(prefab));
            }
        }
    }
}
