/*
 * Delegates for abort, sync execution and async execution, where the async form takes a completion
 * Action, and IAbortable exposes Abort.
 */
using System;
using UnityEngine;

namespace Frame.Orchestration
{
	public delegate void AbortMethod();
    public delegate void ExecuteSyncMethod();
    public delegate void ExecuteAsyncMethod(Action Completed);


	public interface IAbortable {
		void Abort();
	}
}
