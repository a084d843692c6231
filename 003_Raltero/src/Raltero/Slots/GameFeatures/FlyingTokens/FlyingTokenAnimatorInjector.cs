/*
 * Passes the injected FlyingTokenController to every SpawnFlyingTokensState behaviour on the
 * serialized Animator, both when Zenject injects and on each enable.
 */
using Raltero.Slots.GameFeatures.FlyingToken.Animation;
using Raltero.Slots.GameFeatures.FlyingToken.Controllers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.FlyingTokens
{
    public class FlyingTokenAnimatorInjector : MonoBehaviour
    {
        [SerializeField] private Animator _animator;
        
        private FlyingTokenController _flyingTokenController;
    
        [Inject]
        private void Init(FlyingTokenController flyingTokenController)
        {
            _flyingTokenController = flyingTokenController;

            InitFlyingTokenSpawners();
        }

        private void OnEnable()
        {
            // If OnEnable runs before Init, this hands out a null controller; Init's own call then
            // replaces it.
            InitFlyingTokenSpawners();
        }

        private void InitFlyingTokenSpawners()
        {
            var behaviours = _animator.GetBehaviours<SpawnFlyingTokensState>();
            foreach (var behaviour in behaviours)
            {
                behaviour.FlyingTokenController = _flyingTokenController;
            }
        }
    }
}
