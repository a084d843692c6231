/*
 * Sequence task registered as ShowWinningAnimation that switches the star animators to their
 * active winning state and completes immediately, without waiting for the animation to finish.
 */
namespace Raltero.Slots.StarsAndSevens
{
    using Raltero.Slots.GameStates.SerializableConfig;
    using Sequences;
    using UnityEngine;
    using Zenject;

    [SPKTask("ShowWinningAnimation")]
    public class WinningAnimationsTask : AbstractTask
    {
        private WinningAnimationsController winningAnimationsController;

        [Inject]
        private void Init(WinningAnimationsController _winningAnimationsController)
        {
            winningAnimationsController = _winningAnimationsController;
        }

        public override void Execute()
        {
            winningAnimationsController.EnableReelsWinningAnimation();
            Complete();
        }
    }
}
