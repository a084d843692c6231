/*
 * Maps view types to mediator types and, when a view asks, creates the mediator, attaches it and
 * injects it from this binder's container. Subclasses fill the map through BindViewMediator, and
 * the first mapping for a type is kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.zenject
{
	public abstract class ViewMediatorBinder : MonoBehaviour
	{
		protected Dictionary<Type, Type> viewMediatorTypeMap = new Dictionary<Type, Type>();

		protected DiContainer container;

		[Inject]
		public void Construct(DiContainer container)
		{
			this.container = container;
		}

		public virtual void InstallViewMediatorBindings()
		{
		}

		public bool ProcessViewIfExist(IView view)
		{
			Type viewType = view.GetType();
			// Matches the exact runtime type, so a subclass of a registered view does not match.
			if (viewMediatorTypeMap.ContainsKey(viewType))
			{
				Type mediatorType = viewMediatorTypeMap[viewType];
				BindMediator(mediatorType, view);
				return true;
			}
			return false;
		}

		public void BindViewMediator<V,M>() where V : IView where M : IMediator
		{
			Type viewType = typeof(V);
			Type mediatorType = typeof(M);

			if (!viewMediatorTypeMap.ContainsKey(viewType))
			{
				viewMediatorTypeMap.Add(viewType, mediatorType);
			}
		}

		private void BindMediator(Type mediatorType, IView view)
		{
			// The mediator type needs a public parameterless constructor. SetMediator runs before
			// Inject so gameObject is set, the view is offered as an extra injectable value, and
			// OnInit comes last.
			IMediator mediator = Activator.CreateInstance(mediatorType) as IMediator;
			view.SetMediator (mediator);
			container.Inject (mediator, new object[] { view });
			mediator.OnInit ();
		}
	}
}
