/*
 * Stops the animation of every visible stopped tile with a given symbol ID, either right away or
 * once the current spin has finished, depending on the trigger mode parameter. In SPIN_COMPLETED
 * mode it subscribes to the scheduler's Completed event only while a spin is in progress,
 * otherwise it acts at once. OnSpinCompleted does the work in every path, unsubscribes and
 * completes the task.
 */
using System;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;

namespace Raltero.Slots.Reels.Tasks
{
    /// <summary>
    /// Build in place task which stops animations for all visible symbols with the given symbol ID
    /// </summary>
    [SPKTask("StopAnimationForSymbolOnEvent")]
    [SPKParameter("Symbol ID", typeof(string), Index = 0)]
    [SPKParameter("Trigger", typeof(StopAnimationTriggerMode), Index = 1)]
    public class StopAnimationForSymbolOnEventTask : AbstractTask
    {
        private string _symbolId;
        private StopAnimationTriggerMode _stopAnimationTriggerMode;

        private ISpinScheduler _spinScheduler;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        public StopAnimationForSymbolOnEventTask(string symbolId, StopAnimationTriggerMode stopAnimationTriggerMode, ISpinScheduler spinScheduler, IVisibleStoppedTilesModel visibleStoppedTilesModel)
        {
            _symbolId = symbolId;
            _stopAnimationTriggerMode = stopAnimationTriggerMode;
            _spinScheduler = spinScheduler;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        public override void Execute()
        {
            // Any trigger mode other than the two handled completes without touching animations.
            switch (_stopAnimationTriggerMode)
            {
                case StopAnimationTriggerMode.SPIN_COMPLETED:
                    StopAnimationOnSpinCompleted();
                    break;
                case StopAnimationTriggerMode.INSTANT:
                    OnSpinCompleted();
                    break;
                default:
                    Complete();
                    break;
            }
        }

        private void StopAnimationOnSpinCompleted()
        {
            if (_spinScheduler.IsSpinning())
            {
                _spinScheduler.Completed += OnSpinCompleted;
            }
            else
            {
                OnSpinCompleted();
            }
        }

        private void OnSpinCompleted()
        {
            // Unsubscribing first keeps the handler from running on later spins; in INSTANT mode,
            // or when no spin was running, it was never attached and the removal does nothing.
            _spinScheduler.Completed -= OnSpinCompleted;

            // stop animation of all visible symbols presentation
            var visibleSymbols = _visibleStoppedTilesModel.GetTilesWithSymbolID(_symbolId);

            foreach (var tiles in visibleSymbols)
            {
                // If no visible tile has the symbol ID the loop is empty and the task still
                // completes.
                tiles.TileAnimator.Animate(TileAnimation.STOP);
            }

            Complete();
        }
    }
}
