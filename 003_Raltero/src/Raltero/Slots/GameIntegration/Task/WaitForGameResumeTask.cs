/*
 * Sequence task that completes immediately when the game is not paused; otherwise it waits for the
 * model's GameResumed event, which GamePauseService raises after its delay.
 */
using System;
using Raltero.Slots.GameIntegration.Model;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameIntegration.Task
{
    public class WaitForGameResumeTask : AbstractTask, IDisposable
    {
        private IGamePauseModel model;
        
        public WaitForGameResumeTask(IGamePauseModel model)
        {
            this.model = model;
        }

        public override void Execute()
        {
            if (model.IsPaused)
            {
                model.GameResumed += OnGameResumed;
            }
            else
            {
                Complete();
            }
        }

        private void OnGameResumed()
        {
            // Unsubscribes before completing so that a later resume cannot complete the task a
            // second time.
            model.GameResumed -= OnGameResumed;
            Complete();
        }

        public void Dispose()
        {
            if (model.IsPaused)
            {
                model.GameResumed -= OnGameResumed;
            }
        }
    }
}
