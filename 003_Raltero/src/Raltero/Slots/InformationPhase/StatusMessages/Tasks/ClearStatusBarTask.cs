/*
 * Sequence task that clears one message display container by id and then completes at once, so the
 * sequence moves on.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MessageDisplay;
using Raltero.Slots.MessageDisplay.Views;
using Raltero.Slots.Sequences;
using ModestTree;

namespace Raltero.Slots.InformationPhase.StatusMessages.Tasks
{
    [SPKTask("ClearStatusBar")]
    [SPKParameter("Id", typeof(string))]
    public class ClearStatusBarTask : AbstractTask
    {
        private string _id;
        private readonly IMessageDisplayExecutor _messageDisplayExecutor;

        public ClearStatusBarTask(string id, IMessageDisplayExecutor messageDisplayExecutor)
        {
            // An empty id falls back to MessageDisplayView.DEFAULT, so the task clears the default
            // container.
            _id = id.IsEmpty() ? MessageDisplayView.DEFAULT : id;
            _messageDisplayExecutor = messageDisplayExecutor;
        }

        public override void Execute()
        {
            _messageDisplayExecutor.Clear(_id);
            // Completion follows Clear directly, without waiting on any display animation.
            Complete();
        }
    }
}
