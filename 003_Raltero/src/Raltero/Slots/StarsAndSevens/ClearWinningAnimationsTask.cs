/*
 * Sequence task that puts the winning-animation controller back to idle and completes at once,
 * while arranging for the looping reel-spin sound to stop when the spin scheduler next reports
 * completion. The stop handler detaches itself after it runs once, so it outlives the task only
 * until that completion.
 */
namespace Raltero.Slots.StarsAndSevens
{
    using Raltero.Slots.Audio;
    using Raltero.Slots.GameStates.SerializableConfig;
    using Raltero.Slots.Reels.Views;
    using Sequences;
    using UnityEngine;
    using Zenject;

    [SPKTask("ClearWinningAnimations")]
    public class ClearWinningAnimationsTask : AbstractTask
    {
        private WinningAnimationsController winningAnimationsController;

        private JackpotAnimatorPresenter jackpotAnimatorPresenter;

        private ISpinScheduler _spinScheduler;
        private IAnimationDrivenAudioPlayerController _audioController;
        /// <summary>
        /// Name of the looping clip stopped once the spin completes.
        /// </summary>
        string audClipName = "SFX_ReelSpin";

        [Inject]
        private void Init(WinningAnimationsController _winningAnimationsController,ISpinScheduler spinScheduler, IAnimationDrivenAudioPlayerController audioController) {
            winningAnimationsController = _winningAnimationsController;
            _spinScheduler = spinScheduler;
            _audioController = audioController;
        }

          

        public override void Execute()
        {
            // Subscribed before Complete so the handler stays attached after the task ends; each
            // Execute before a completion adds another subscription.
            _spinScheduler.Completed += OnSpinCompleted;

        winningAnimationsController.EnableIdleAnimation();
            Complete();
        }

        private void OnSpinCompleted()
        {
            _audioController.StopIndependentAudioClipLoop(audClipName);
            _spinScheduler.Completed -= OnSpinCompleted;
        }
    }
}
