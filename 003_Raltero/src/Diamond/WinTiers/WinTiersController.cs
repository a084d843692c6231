/*
 * Shows one win-tier animation at a time and reports its end through a single callback.
 * ShowWinTier first finishes any tier already showing, then instantiates the prefab configured for
 * the tier and waits for the end-state behaviour on its animator. Tick finishes the tier on every
 * frame while the win sequence is being skipped. CompleteWinTier destroys the instance and invokes
 * the stored callback, but only when an instance exists.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinTiersSystem;
using System;
using UnityEngine;
using Zenject;

namespace Diamond.WinTiers
{
    public class WinTiersController : ITickable
    {
        private WinTiersConfig config;
        private IWinSequenceModel winSequenceModel;

        private GameObject winTierInstance = null;
        private Action onComplete = null;

        public WinTiersController(WinTiersConfig config, IWinSequenceModel winSequenceModel)
        {
            this.config = config;
            this.winSequenceModel = winSequenceModel;
        }

        public void ShowWinTier(WinTier winTier, Action onComplete = null)
        {
            CompleteWinTier();

            GameObject winTierPrefab = GetWinTierPrefab(winTier);

            // A missing prefab or an active skip still calls back right away, so a waiting task is
            // not left pending.
            if (winTierPrefab == null || winSequenceModel.IsSkipingNow)
            {
                onComplete?.Invoke();
                return;
            }

            this.onComplete = onComplete;
            winTierInstance = UnityEngine.Object.Instantiate(winTierPrefab);

            // subscribe to end event
            winTierInstance.GetComponent<Animator>().GetBehaviour<WinTiersEndMechanimEvent>().OnStateEntered += OnCompleteAnim;
        }

        public void CompleteWinTier()
        {
            if (winTierInstance != null)
            {
                // Destroying the instance and nulling the reference first means a second call,
                // from Tick or the animation event, does nothing.
                GameObject.Destroy(winTierInstance);
                winTierInstance = null;
                onComplete?.Invoke();
                onComplete = null;
            }
        }

        public void Tick()
        {
            // handle skipping win sequence
            if (winSequenceModel.IsSkipingNow)
            {
                CompleteWinTier();
            }
        }

        private void OnCompleteAnim(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CompleteWinTier();
        }

        private GameObject GetWinTierPrefab(WinTier winTier)
        {
            // The first config entry with a matching tier wins, and an unmatched tier yields null.
            foreach (var winTierConfig in config.winTiers)
            {
                if (winTierConfig.WinTier == winTier)
                {
                    return winTierConfig.prefab;
                }
            }

            return null;
        }
    }
}
