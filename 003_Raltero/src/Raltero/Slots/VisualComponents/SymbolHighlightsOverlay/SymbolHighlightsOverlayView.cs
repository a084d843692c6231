/*
 * Places one highlight prefab instance at each point as a child and starts its win animation. Only
 * the first instance's state exit is listened to; when it fires, every child is destroyed and
 * AnimationComplete is raised.
 */
using System;
using Raltero.Slots.Animation;
using Raltero.Slots.Geometry;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.VisualComponents.SymbolHighlightsOverlay
{
    public class SymbolHighlightsOverlayView : MonoBehaviour
    {
        public event Action AnimationComplete;

        #region Injected Dependencies
        [SerializeField]
        private GameObject highlightPrefab;

        [Inject]
        private IInstantiator instantiator;
        #endregion

        public void ShowHighlights(Vector2[] points)
        {
            var first = true;
            foreach (var point in points)
            {
                var newObject = instantiator.InstantiatePrefab(highlightPrefab);
                newObject.transform.parent = this.transform;
                // Position is set after parenting, so it is a world position; the point's z
                // becomes 0.
                newObject.transform.position = point;
                newObject.GetComponent<Animator>().SetTrigger("TriggerWin");

                // With an empty array nothing subscribes, so the call never raises
                // AnimationComplete.
                if (first)
                {
                    newObject.GetComponent<Animator>().GetBehaviour<WinCompletedMechanimEvent>().OnStateExited += FirstHighlightAnimationComplete;
                    first = false;
                }
            }
        }

        public void Hide()
        {
            foreach (Transform child in this.transform)
            {
                // Destroy is deferred to the end of the frame, so destroying children while
                // iterating them does not skip any.
                Destroy(child.gameObject);
            }
        }

        private void OnAnimationComplete()
        {
            AnimationComplete?.Invoke();
        }

        private void FirstHighlightAnimationComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            this.Hide();
            this.OnAnimationComplete();
        }
    }
}
