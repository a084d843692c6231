/*
 * Turns its own GameObject on when the flying-coins presenter raises RunFlyingCoins and off on
 * StopFlyingCoins, subscribing after injection and unsubscribing when destroyed.
 */
using UnityEngine;
using Zenject;

namespace JackpotBoogie.FlyingTokens
{
    public class FlyingTokensSpawnerView : MonoBehaviour
    {
        [Inject] private IFlyingTokensPM _flyingTokensPM;

        /// <summary>
        /// An [Inject] method runs after field injection, so _flyingTokensPM is already set when
        /// the handlers are attached.
        /// </summary>
        [Inject]
        public void Initialize()
        {
            _flyingTokensPM.RunFlyingCoins += OnRunFlyingCoins;
            _flyingTokensPM.StopFlyingCoins += OnStopFlyingCoins;
        }

        private void OnRunFlyingCoins()
        {
            this.gameObject.SetActive(true);
        }

        private void OnStopFlyingCoins()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Unsubscribing stops the presenter from toggling a destroyed GameObject.
        /// </summary>
        private void OnDestroy()
        {
            _flyingTokensPM.RunFlyingCoins -= OnRunFlyingCoins;
            _flyingTokensPM.StopFlyingCoins -= OnStopFlyingCoins;
        }
    }
}
