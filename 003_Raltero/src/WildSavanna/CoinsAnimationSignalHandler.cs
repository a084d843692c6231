/*
 * Carries an on/off flag over the Zenject signal bus to an animator. CoinsAnimationSignal wraps
 * the flag. The handler subscribes once it is injected and copies each signal's flag into the
 * animator bool named by _hasCoinsParam. It unsubscribes on destroy, so the bus keeps no handler
 * for a destroyed object.
 */
using Zenject;
using UnityEngine;

namespace WildSavanna
{
    public class CoinsAnimationSignal
    {
        public bool CoinsAnimationEnabled { get; private set; }

        public CoinsAnimationSignal(bool enabled)
        {
            CoinsAnimationEnabled = enabled;
        }
    }

    [RequireComponent(typeof(Animator))]
    public class CoinsAnimationSignalHandler : MonoBehaviour
    {
        /// <summary>
        /// Defaults to "HasCoins" and should name a bool parameter in the animator controller.
        /// </summary>
        [SerializeField] private string _hasCoinsParam = "HasCoins";

        private Animator _animator;
        private SignalBus _signalBus;

        [Inject]
        public void Init(SignalBus signalBus)
        {
            _animator = GetComponent<Animator>();
            _signalBus = signalBus;
            _signalBus.Subscribe<CoinsAnimationSignal>(OnShowCoinsAnimationSignal);
        }

        private void OnDestroy()
        {
            _signalBus.Unsubscribe<CoinsAnimationSignal>(OnShowCoinsAnimationSignal);
        }

        private void OnShowCoinsAnimationSignal(CoinsAnimationSignal coinsAnimationSignal)
        {
            _animator.SetBool(_hasCoinsParam, coinsAnimationSignal.CoinsAnimationEnabled);
        }
    }
}
