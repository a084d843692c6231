/*
 * Opens a fixed store-listing URL through Unity's Application.OpenURL and reports completion right
 * away, without waiting for the user to come back.
 */
using System;
using Frame.Logger;
using UnityEngine;

namespace Raltero.Services.AppCommands
{
	public class OpenNativeStoreSignal
	{
		public readonly Action OnCompletedCallback;

		public OpenNativeStoreSignal(Action onCompletedCallback)
		{
			OnCompletedCallback = onCompletedCallback;
		}
	}

	public class OpenNativeStoreCommand
	{
		public void Execute(OpenNativeStoreSignal signal)
		{
            RalteroLog.LeaveBreadcrumbTrail();
            Application.OpenURL("market://details?id=com.example.app");
			signal.OnCompletedCallback?.Invoke();
		}
	}
}
