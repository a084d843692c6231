/*
 * The executor requests a transition by trigger name, and the model exposes the requested trigger,
 * a flag and an event.
 */
using System;

namespace Frame.Orchestration.StateMachine
{
	public interface IStateMachineTriggerExecutor
	{
		void RequestTransition(string trigger);
	}

	public interface IStateMachineTriggerModel
	{
		string RequestedTrigger { get; }
		bool IsTriggerRequested { get; }
		event Action<string> TriggerRequested;
	}
}
