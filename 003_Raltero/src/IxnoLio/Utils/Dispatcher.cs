/*
 * Defers actions to Unity's Update on the scene singleton, with optional delays. Queue calls
 * enqueue under a lock, and Invoke runs the action at once on the calling thread. Each Update
 * drains a snapshot of the queue, runs the actions that are due and re-enqueues the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxnoLio.Utils;
using UnityEngine;

namespace IxnoLio.Utils
{
public class Dispatcher : SceneSingleton<Dispatcher>
{
	private Queue<DispatcherAction> _actionQueue = new Queue<DispatcherAction>();

	void Update()
	{
		if (_actionQueue.Count > 0)
		{
			Queue<DispatcherAction> queuedActions;
			// The snapshot is taken under the lock and run outside it. Actions queued while it
			// runs, including re-enqueued ones, wait for the next frame.
			lock (_actionQueue)
			{
				queuedActions = new Queue<DispatcherAction>(_actionQueue);
				_actionQueue.Clear();
			}

			while (queuedActions.Count > 0)
			{
				DispatcherAction nextAction = queuedActions.Dequeue();
				// nextAction is a copy of the struct, so the raised accum travels with the copy
				// that is re-enqueued below. At 60 fps a 0.5 delay runs after about 30 frames, and
				// a 0 delay runs on the first Update.
				nextAction.accum += Time.deltaTime;
				if (nextAction.accum >= nextAction.delay && nextAction.action != null)
				{
					nextAction.action();	
				}
				else
				{
					InvokeInternal(nextAction);
				}
			}

		}
	}

	public static void Invoke(Action action)
	{
		Instance.InvokeInternal(new DispatcherAction(action, true));
	}
	
	public static void Queue(Action action)
	{
		Instance.InvokeInternal(new DispatcherAction(action, false, 0));
	}
	
	public static void Queue(Action action, float delay)
	{
		Instance.InvokeInternal(new DispatcherAction(action, false, delay));
	}

	void InvokeInternal(DispatcherAction act)
	{
		// Null actions are dropped rather than queued.
		if (act.action == null)
		{
			return;
		}
		
		if (act.immediate)
		{
			act.action();
		}
		else
		{
			lock (_actionQueue)
			{
				_actionQueue.Enqueue(act);
			}
		}
	}

	private struct DispatcherAction
	{
		private Action _action;
		private bool _immediate;
		private float _delay;
		private float _accum;

		public Action action { get { return _action; } }
		public bool immediate { get { return _immediate; } }
		public float delay { get { return _delay; } }
		public float accum { get { return _accum; } set { _accum = value; } }

		public DispatcherAction(Action action, bool immediate, float delay = 0)
		{
			_action = action;
			_immediate = immediate;
			_delay = delay;
			_accum = 0;
		}
	}
}
}
