/*
 * Game state that hands win presentation to an injected IWinPresentationScheduler. OnEntry
 * subscribes to the scheduler's OnComplete before calling Execute, so a completion raised during
 * Execute is still caught. OnWinSchedulerComplete turns that completion into the
 * WIN_PRESENTATION_COMPLETED trigger, and OnExit unsubscribes. Task queries go straight to the
 * scheduler, so Init must run before any other member is used.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Logging;
using Raltero.Slots.WinPresentation.System;
using Zenject;

namespace Raltero.Slots.GameStates.States
{
    public class WinPresentationState : IGameState
    {
        IWinPresentationScheduler winScheduler;
        
        public event Action<GameFlowFSM.EventType> TriggerFired;

        [Inject]
        public void Init(IWinPresentationScheduler winScheduler)
        {
            this.winScheduler = winScheduler;
        }
        
        public void OnExit()
        {
            winScheduler.OnComplete -= OnWinSchedulerComplete;
        }
        
        public void OnEntry()
        {
            Log.DEBUG("FSM Entry : Win Presentation state");
            winScheduler.OnComplete += OnWinSchedulerComplete;
            winScheduler.Execute();
        }

        public void OnWinSchedulerComplete()
        {
            // Does nothing when no listener is attached to TriggerFired.
            TriggerFired?.Invoke(GameFlowFSM.EventType.WIN_PRESENTATION_COMPLETED);
        }

        public string Name { get; set; }

        public HashSet<Sequences.ITask> GetRunningTasks()
        {
            return winScheduler.GetRunningTasks();
        }

        public List<Sequences.ITask> GetExecutedTasks()
        {
            return winScheduler.GetExecutedTasks();
        }

        public List<object> GetAllTaskSequences()
        {
            return winScheduler.GetAllTaskSequences();
        }
    }
}
