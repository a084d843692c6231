/*
 * Keeps views registered by ID and routes parameter changes to them. A caller names a view by ID,
 * the controller looks it up and forwards the call, and it logs an error when that ID is not
 * registered. Bool, int and float changes aimed at the view with ID "Toaster" are dropped while
 * the token fairy model reports an award available. Triggers are not filtered.
 */
using System.Collections.Generic;
using Raltero.Slots.Features.TokenFairy.Models;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Animation.AnimatedViews
{
	public class AnimatedViewsController : IAnimatedViewsRegistry, IAnimatedViewsExecutor
	{
		private Dictionary<string, IAnimatedView> animatedViews = new Dictionary<string, IAnimatedView>();
		private ITokenFairyAwardModel tokenFairyAwardModel;

		public void Register (IAnimatedView view)
		{
			// Dictionary.Add throws if a view with the same ID is already registered, so every
			// registered view needs a distinct ID.
			animatedViews.Add (view.ID, view);
		}

		public void Deregister (IAnimatedView view)
		{
			// Removes whichever entry holds this ID. That is the entry this view added, as long as
			// IDs are distinct.
			animatedViews.Remove (view.ID);
		}

		[Inject]
		void Init(ITokenFairyAwardModel mtfModel)
		{
			tokenFairyAwardModel = mtfModel;
		}

		public void SetTrigger (string animatedViewID, int triggerHash)
		{
			IAnimatedView theView = null;
			if (animatedViews.TryGetValue (animatedViewID, out theView))
			{
				theView.SetTrigger (triggerHash);
			}
			else
			{
				UnityEngine.Debug.LogErrorFormat ("Failed to find animated view '{0}'", animatedViewID);
			}
		}

		public void SetBool (string animatedViewID, int parameterHash, bool value)
		{
			// While the award is available, this early return leaves the Toaster's parameters
			// untouched and writes no log.
			if (animatedViewID == "Toaster" && tokenFairyAwardModel.IsMTFTokenAwardAvailable()) {
				return;
			}
			IAnimatedView theView = null;
			if (animatedViews.TryGetValue (animatedViewID, out theView))
			{
				theView.SetBool (parameterHash, value);
			}
			else
			{
				UnityEngine.Debug.LogErrorFormat ("Failed to find animated view '{0}'", animatedViewID);
			}
		}

		public void SetInt (string animatedViewID, int parameterHash, int value)
		{
			if (animatedViewID == "Toaster" && tokenFairyAwardModel.IsMTFTokenAwardAvailable()) {
				return;
			}
			IAnimatedView theView = null;
			if (animatedViews.TryGetValue (animatedViewID, out theView))
			{
				theView.SetInt (parameterHash, value);
			}
			else
			{
				UnityEngine.Debug.LogErrorFormat ("Failed to find animated view '{0}'", animatedViewID);
			}
		}

		public void SetFloat (string animatedViewID, int parameterHash, float value)
		{
			if (animatedViewID == "Toaster" && tokenFairyAwardModel.IsMTFTokenAwardAvailable()) {
				return;
			}
			IAnimatedView theView = null;
			if (animatedViews.TryGetValue (animatedViewID, out theView))
			{
				theView.SetFloat (parameterHash, value);
			}
			else
			{
				UnityEngine.Debug.LogErrorFormat ("Failed to find animated view '{0}'", animatedViewID);
			}
		}
	}
}
