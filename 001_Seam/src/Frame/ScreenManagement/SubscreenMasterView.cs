/*
 * MonoBehaviour that hands its serialized subscreens, common elements and default id to an
 * injected subscreen selector and drives it. Start selects the default screen, and a back press
 * with no popup open selects the previous one. The view raises ScreenChangedEvent and Ready only
 * for the selector's first SubscreenChanged after Init, because it unsubscribes there.
 */
using System;
using System.Collections.Generic;
using Frame.AssetLoading;
using Frame.Utils;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Frame.ScreenManagement
{
	public class SubscreenMasterView:MonoBehaviour, IInitializableAsset
	{
		//Unity properties
		public string DefaultScreenId;
		public GameObject[] CommonElements;
		public List<SubscreenData> Subscreens;

		[SerializeField]
		private StringUnityEvent ScreenChangedEvent;

		private ISubScreenSelector _subScreenSelector;
		private IBackButtonProxy _backButtonProxy;
		public InitializationState State { get; private set; }
		public event Action<IInitializableAsset> Ready;

		[Inject]
		public void Init(ISubScreenSelector subScreenSelector, IBackButtonProxy backButtonProxy)
		{
			State = InitializationState.Initializing;
			_subScreenSelector = subScreenSelector;
			//Listen for the back button
			_backButtonProxy = backButtonProxy;
			_backButtonProxy.BackButtonPressedWithoutOpenedPopups += SelectPreviousSubscreen;

			subScreenSelector.Dispose();
			subScreenSelector.SubscreenChanged += OnScreenReady;
			subScreenSelector.SetMasterData(transform, CommonElements, Subscreens, DefaultScreenId);
		}

		private void Start()
		{
			SelectScreen(DefaultScreenId);
		}

		private void OnScreenReady(string obj)
		{
			_subScreenSelector.SubscreenChanged -= OnScreenReady;
			State = InitializationState.Ready;
			ScreenChangedEvent?.Invoke(obj);
			Ready?.Invoke(this);
		}

		public void SelectScreen(string id)
		{
			// Does nothing until Init has stored a selector.
			_subScreenSelector?.SelectScreen(id);
		}

		public void SelectPreviousSubscreen()
		{
			_subScreenSelector?.SelectPreviousSubscreen();
		}

		//Object lifecycle
		private void OnDestroy()
		{
			// Removes the back-button handler added in Init, so a destroyed view isn't called on
			// back presses.
			_backButtonProxy.BackButtonPressedWithoutOpenedPopups -= SelectPreviousSubscreen;
		}
	}

	/// <summary>
	/// Non-generic subclass so Unity can serialize the string event in the inspector.
	/// </summary>
	[Serializable]
	public class StringUnityEvent : UnityEvent<String>
	{ }
}
