/*
 * Base view that finds its mediator at Start by walking up the hierarchy to a ViewMediatorBinder
 * registered for its type, then forwards enable, disable and destroy calls to that mediator.
 */
using System;
using UnityEngine;

namespace com.norvedor.videobingo.zenject
{
	public class View : MonoBehaviour, IView
	{
		protected IMediator mediator;

		bool isInitComplete;

		public virtual void SetMediator (IMediator mediator)
		{
			this.mediator = mediator;

			mediator.gameObject = gameObject;
			mediator.transform = transform;
		}

		protected virtual void Awake ()
		{
		}

		protected virtual void Start()
		{
			InitialiseView ();
		}

		protected void InitialiseView()
		{
			// The flag makes a later InitialiseView call a no-op, so a view binds its mediator and
			// registers once.
			if (!isInitComplete)
			{
				BubbleToViewMediatorContext();
				mediator.OnRegister ();
				isInitComplete = true;
			}
		}

		protected virtual void OnEnable ()
		{
			// Unity calls OnEnable before Start, so the first enable happens before binding and is
			// not forwarded.
			if (mediator != null) {
				mediator.OnEnable ();
			}
		}

		protected virtual void OnDisable ()
		{
			if (mediator != null) {
				mediator.OnDisable ();
			}
		}

		protected virtual void OnDestroy ()
		{
			if (mediator != null) {
				mediator.OnRemove ();
			}

			Cleanup ();
		}

		public virtual bool InitView ()
		{
			return false;
		}

		// This method cleans up resources prior to call destroy on game objects.
		public virtual void Cleanup ()
		{
		}

		private void BubbleToViewMediatorContext ()
		{
			bool doneBinding = false;
			Transform parent = transform;

			// Walks from this object up to the root; the first binder that maps this view type
			// wins, and binders without a mapping are skipped.
			while (parent != null)
			{
				ViewMediatorBinder mediatorService = parent.gameObject.GetComponent<ViewMediatorBinder>();
				if (mediatorService != null)
				{
					doneBinding = mediatorService.ProcessViewIfExist (this);

					if (doneBinding)
					{
						break;
					}
				}
				if (parent.parent == null)
				{
					break;
				}
				parent = parent.parent;
			}

			// A view with no matching binder above it throws at Start.
			if (!doneBinding)
			{
				throw new System.Exception("Failed to find the mediator for the view:" + GetType());
			}
		}
	}
}
