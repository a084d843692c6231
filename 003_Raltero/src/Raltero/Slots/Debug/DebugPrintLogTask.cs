/*
 * Sequence task that writes its configured message to the Unity log and completes within the same
 * Execute call, so the sequence continues at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

using UnityEngine;

namespace Raltero.Slots.Debug
{
  [SPKTask("DebugPrintLog")]
  [SPKParameter("message", typeof(string))]
  public class DebugPrintLogTask : AbstractTask
  {
    private string _message;

    public DebugPrintLogTask(string message)
    {
      _message = message;
    }

    public override void Execute()
    {
      UnityEngine.Debug.Log(_message);
      Complete();
    }
  }
}
