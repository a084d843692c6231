/*
 * Links named animator state behaviours to sequence tasks and sets animator parameters. The view
 * registers each MainAnimatorCustomMechanimEvent by name and hands over the Animator. Tasks then
 * subscribe one callback per name, for entry or exit, and it runs once on the next matching
 * transition. Entry and exit callbacks share one dictionary, so each name can have only one
 * pending callback at a time.
 */
using System;
using System.Collections.Generic;
using ModestTree;
using UnityEngine;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.MainAnimator.CustomEvents
{
	public class MainAnimatorCustomEventsModel : IMainAnimatorCustomEventsModel, IMainAnimatorCustomParameterExecutor, IMainAnimatorEventsPresenter
	{
		
		private Dictionary<string, MainAnimatorCustomMechanimEvent> _events = new Dictionary<string, MainAnimatorCustomMechanimEvent>();
		private Dictionary<string, Action> _callbacks = new Dictionary<string, Action>();
		private Animator _animator;

		public void RegisterEvent(MainAnimatorCustomMechanimEvent customEvent)
		{
			// Add throws if two behaviours on the animator share the same EventName.
			_events.Add(customEvent.EventName, customEvent);
		}

		public void SubscribeToEventOnExit(string eventName, Action complete)
		{

			if (!_events.ContainsKey(eventName))
			{
				Log.Error("MainAnimatorCustomEventsModel: " + eventName + " is not registered. MainAnimatorCustomMechanimEvent is missing from animator state");
				// Returning here means the callback is never stored, so the waiting task does not
				// complete.
				return;
			}

			if (_callbacks.ContainsKey(eventName))
			{
				Log.Error("MainAnimatorCustomEventsModel: " + eventName + " has already a callback waiting for it.");
			}
			
			_callbacks.Add(eventName, complete);
			_events[eventName].OnExitWithName += OnExitWithName;
		}
		
		/// <summary>
		/// Fires once: the handler unsubscribes and drops the callback before invoking it.
		/// </summary>
		private void OnExitWithName(string eventName)
		{
			// The entry is removed before the callback runs, so the callback may subscribe again
			// to the same name.
			var callback = _callbacks[eventName];
			_events[eventName].OnExitWithName -= OnExitWithName;
			_callbacks.Remove(eventName);
			callback.Invoke();
		}

		public void SubscribeToEventOnEntry(string eventName, Action complete)
		{
			if (!_events.ContainsKey(eventName))
			{
				Log.Error("MainAnimatorCustomEventsModel: " + eventName + " is not registered. MainAnimatorCustomMechanimEvent is missing from animator state");
				return;
			}

			if (_callbacks.ContainsKey(eventName))
			{
				Log.Error("MainAnimatorCustomEventsModel: " + eventName + " has already a callback waiting for it.");
			}
			
			_callbacks.Add(eventName, complete);
			_events[eventName].OnEnterWithName += OnEnterWithName;
		}
		
		private void OnEnterWithName(string eventName)
		{
			// Same order as the exit handler: it unsubscribes and drops the callback first, then
			// invokes it.
			var callback = _callbacks[eventName];
			_events[eventName].OnEnterWithName -= OnEnterWithName;
			_callbacks.Remove(eventName);
			callback.Invoke();
		}
		
		/// <summary>
		/// SetAnimator must have run first. Until the view's OnEnable hands over the Animator,
		/// _animator is null and these setters throw.
		/// </summary>
		public void SetFloatParameter(string paramName, float value)
		{
			_animator.SetFloat(paramName, value);
		}

		public void SetAnimator(Animator animator)
		{
			_animator = animator;
		}

		public void SetBoolParameter(string paramName, bool value)
		{
			_animator.SetBool(paramName, value);
		}

		public void SetIntParameter(string paramName, int value)
		{
			_animator.SetInteger(paramName, value);
		}

		public void SetTriggerParameter(string paramName)
		{
			_animator.SetTrigger(paramName);
		}
	}
}
