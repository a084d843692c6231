/*
 * Animator state behaviour that sends flying tokens from the animated object's position to the
 * configured destination. It sends one token on entering the state and then one per
 * 1/_tokensPerSecond seconds while the state runs. FlyingTokenController must be assigned before
 * the state is entered.
 */
using UnityEngine;
using Raltero.Slots.GameFeatures.FlyingToken.Controllers;

namespace Raltero.Slots.GameFeatures.FlyingToken.Animation
{
    public class SpawnFlyingTokensState : StateMachineBehaviour
    {
        [SerializeField]
        private FlyingTokenController.Destination _destination;
        [SerializeField]
        [Range(0.00001f, 60)]
        private float _tokensPerSecond;

        private float _time;

        public FlyingTokenController FlyingTokenController { private get; set; }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _time = Time.time;
            FlyingTokenController.SendTokenFrom(animator.transform.position, _destination, null);
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var period = 1 / _tokensPerSecond;
            // The loop catches up when a frame spans several periods. Example: at 10 tokens a
            // second the period is 0.1 s, so a 0.25 s frame sends two tokens and carries the
            // remaining 0.05 s forward.
            while (Time.time - _time > period)
            {
                _time += period;
                FlyingTokenController.SendTokenFrom(animator.transform.position, _destination, null);
            }
        }
    }
}
