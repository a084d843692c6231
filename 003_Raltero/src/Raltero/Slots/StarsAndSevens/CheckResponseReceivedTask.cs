/*
 * Flips the response-received flag on the shared WinningAnimationsController between No and Yes
 * each time the task runs, then completes at once; because it toggles rather than sets, two runs
 * in a row leave the flag where it started.
 */
using UnityEngine;
using Raltero.Slots.Sequences;
using Raltero.Slots.GameStates.SerializableConfig;
namespace Raltero.Slots.StarsAndSevens
{
    [SPKTask("CheckResponseReceivedTask")]
   public class CheckResponseReceivedTask:AbstractTask
    {
        public CheckResponseReceivedTask(WinningAnimationsController _winningAnimationsController)
        {
            this.winningAnimationsController = _winningAnimationsController;
        }
        
        private WinningAnimationsController winningAnimationsController;
        public override void Execute()
        {
            if (winningAnimationsController.isResponseReceieved == WinningAnimationsController.IsResponseReceieved.No)
            {
                winningAnimationsController.isResponseReceieved = WinningAnimationsController.IsResponseReceieved.Yes;
            }
            else
            {
                winningAnimationsController.isResponseReceieved = WinningAnimationsController.IsResponseReceieved.No;
            }
            // Finishes synchronously; nothing here waits on an animation or a server reply.
            Complete();
        }

    }

}
