/*
 * Maps each event name to a single callback. Subscribing replaces any earlier callback for that
 * name, and notifying runs it or throws when nothing is subscribed. Callbacks stay registered
 * after they fire.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Slots.Animation.AnimationEvents
{
	public class GenericAnimationEventModel : IGenericAnimationEventModel
	{
		private readonly Dictionary<string, Action> _callbacks = new Dictionary<string, Action>();

		public void NotifyAnimationEvent(string name)
		{
			if (!_callbacks.ContainsKey(name))
			{
				throw new Exception("GenericAnimationEventModel does not have a callback for event: " + name);
			}

			_callbacks[name].Invoke();
		}

		public void SubscribeToAnimationEvent(string name, Action action)
		{
			_callbacks[name] = action;
		}
	}
}
