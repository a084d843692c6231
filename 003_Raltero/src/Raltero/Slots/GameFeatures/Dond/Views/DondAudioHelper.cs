/*
 * Forwards three parameterless sound requests from this GameObject to the assigned
 * DondMiniGameView, which plays them.
 */
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Dond.Views
{
    public class DondAudioHelper : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the Inspector; every method here calls through it.
        /// </summary>
        [SerializeField] private DondMiniGameView _dondMiniGameView;
        
        public void PlayBankerOfferSound()
        {
            _dondMiniGameView.PlayBankerOfferSound();
        }

        public void PlayCrowdReactionToOfferSound()
        {
            _dondMiniGameView.PlayCrowdReactionToOfferSound();
        }

        public void PlayNoDealCrowdSound()
        {
            _dondMiniGameView.PlayNoDealCrowdReactionSound();
        }
    }
}
