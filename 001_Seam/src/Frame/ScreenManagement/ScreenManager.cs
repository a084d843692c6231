using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Frame.AssetLoading;
using Frame.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Frame.ScreenManagement
{
	/// <summary>
	/// Owns the current main screen, the popup queue, the non-queued popups, the spinner, the
	/// loading screen and the dark overlay, and keeps ModalState true while any popup is shown.
	/// </summary>
	public partial class ScreenManager : IScreenManager, IScreenModel, IPopupService
	{
		//Unity references
		private readonly string _multiUsePopup;
		private readonly string _spinnerAssetName;
		private readonly string _spinnerDefaultText;
		private readonly string _loadingScreenAssetName;
		private readonly GameObject _loadingScreenPrefab;

		/// <summary>
		/// Configuration for the Screen Manager constructor.
		/// </summary>
		public struct ScreenManagerConfig
		{
			public GameObject PreloadedInitialScreen { get; }
			public Camera RenderCamera { get; }
			public EventSystem InputEventSystem { get; }
			public Canvas DarkOverlay { get; }
			public Canvas TouchBlocker { get; }
			public GameObject Parent { get; }
			public bool WorldPositionStays { get; }
			public string MultiUsePopup { get; }
			public string SpinnerAssetName { get; }
			public string SpinnerDefaultText { get; }
			public string LoadingScreenAssetName { get; }
			public GameObject LoadingScreenPrefab { get; }

			public ScreenManagerConfig(Camera RenderCamera,
									EventSystem InputEventSystem,
									GameObject PreloadedInitialScreen,
									Canvas DarkOverlay,
									GameObject Parent,
									bool WorldPositionStays,
									string MultiUsePopup,
									string SpinnerAssetName,
									string SpinnerDefaultText,
									string LoadingScreenAssetName,
									GameObject LoadingScreenPrefab, 
									Canvas TouchBlocker) {
				this.RenderCamera = RenderCamera;
				this.InputEventSystem = InputEventSystem;
				this.PreloadedInitialScreen = PreloadedInitialScreen;
				this.DarkOverlay = DarkOverlay;
				this.Parent = Parent;
				this.WorldPositionStays = WorldPositionStays;
				this.MultiUsePopup = MultiUsePopup;
				this.SpinnerAssetName = SpinnerAssetName;
				this.SpinnerDefaultText = SpinnerDefaultText;
				this.LoadingScreenAssetName = LoadingScreenAssetName;
				this.LoadingScreenPrefab = LoadingScreenPrefab;
				this.TouchBlocker = TouchBlocker;
			}
		}

		//State properties
		private bool _modalState;
		/// <summary>
		/// Raises ModalStateChanged only on a real change, so setting the same value twice sends no
		/// event.
		/// </summary>
		public bool ModalState {
			get { return _modalState; }
			private set
			{
				if(value == _modalState)
					return;
				
				_modalState = value;
				ModalStateChanged?.Invoke(value);
			}
		}
		/// <summary>
		/// True from the moment a popup is requested until it is shown; while set, queued popups
		/// wait instead of starting.
		/// </summary>
		private bool _loadingModalScreen;

		private HashSet<GameObject> _currentNonQueuedModalScreens = new HashSet<GameObject>();
		private Queue<PopupQueueEntry> _popupQueue = new Queue<PopupQueueEntry>();

		private LoadingSpinnerView _spinner;
		//This is used to set where the dark overlay should be in the canvas heirarchy. the Overlay is used for both spinner and the queued popups, so we can't just use the requested popup's sorting order
		private int _spinnerSortingOrder;

		//General references
		private IAssetLoadingService _assets;
		private DiContainer _instantiator;
		private readonly CoroutineProxy _coroutineProxy;

		//Screen instances
		private GameObject _currentScreen;

		public event Action ScreenLoaded;

		//Holds the last requested screen to label the screen
		private GameObject _currentQueuedPopup;
		private GameObject _loadingScreen;
		private string _requestedScreen;

		//Screen manager dependencies
		private Camera _renderCamera;
		private EventSystem _inputEventSystem;

		//To prevent touching something when simultaneously loading a bunch of stuff
		private int _nestedInputDisables;

		private bool _loadingSpinner;

		private Canvas _darkOverlay;
		/// <summary>
		/// Each ShowDarkOverlay pushes one entry and each HideDarkOverlay pops one, so calls must
		/// stay paired; the top entry sets the overlay's sorting order.
		/// </summary>
		private Stack<int> _darkOverlayLayers = new Stack<int>();
		
		//Use this class to doesn't allow to touch the buttons during the game's initial downloading process
		private Canvas _touchBlocker;

		public bool IsRetina => Screen.dpi > 320f;

		/// <summary>
		/// Only Android devices count; on other platforms this is always false.
		/// </summary>
		public bool IsTablet => (Application.platform == RuntimePlatform.Android)&&DeviceDiagonalSizeInInches() > 6.5;
		public Camera RenderCamera => _renderCamera;
		public bool SpinnerActive { get; private set; }
		private GameObject _parent;
		private bool _worldPositionStays;

		public event Action<bool> ModalStateChanged;
		public bool AreModalScreensWaiting => _popupQueue.Count > 0;
		/// <summary>
		/// Throws if no main screen has been shown yet.
		/// </summary>
		public Transform CurrentScreenTransform
		{
			get { return _currentScreen.transform; }
		}
		/// <summary>
		/// Throws when no queued popup is showing, since the field is then null.
		/// </summary>
		public Transform CurrentQueuedPopupTransform
		{
			get { return _currentQueuedPopup.transform; }
		}
		/// <summary>
		/// Picks the popup whose canvas has the highest sorting order, queued or not; on a tie the
		/// one found first stays. Returns null when no popup is open.
		/// </summary>
		public Transform CurrentPopupOnTopTransform
		{
			get
			{
				var currentPopupOnTop = _currentQueuedPopup != null ? _currentQueuedPopup.transform : null;
				foreach (var modalScreen in _currentNonQueuedModalScreens)
				{
					if (currentPopupOnTop == null || currentPopupOnTop.GetComponent<Canvas>().sortingOrder < modalScreen.GetComponent<Canvas>().sortingOrder)
					{
						currentPopupOnTop = modalScreen.transform;
					}
				}

				return currentPopupOnTop;
			}
		}

		//Returns the ID of whatever screen is currently sitting in the screens stack
		public string CurrentScreenId { get; private set; }
		//Returns the ID of whatever screen is currently sitting in the popup stack
		public string CurrentQueuedPopupId { get; private set; }
		public bool IsShowingLoadingScreen { get; private set; }

		public ScreenManager(	IAssetLoadingService assets,
								DiContainer instantiator,
								CoroutineProxy coroutineProxy,
								ScreenManagerConfig screenManagerConfig) : this(assets,
															instantiator,
															coroutineProxy,
															screenManagerConfig.RenderCamera,
															screenManagerConfig.InputEventSystem,
															screenManagerConfig.PreloadedInitialScreen,
															screenManagerConfig.DarkOverlay,
															screenManagerConfig.Parent,
															screenManagerConfig.WorldPositionStays,
															screenManagerConfig.MultiUsePopup,
															screenManagerConfig.SpinnerAssetName,
															screenManagerConfig.SpinnerDefaultText,
															screenManagerConfig.LoadingScreenAssetName,
															screenManagerConfig.LoadingScreenPrefab,
															screenManagerConfig.TouchBlocker) {}
		
		/// <summary>
		/// Constructor of the screen manager
		/// </summary>
		/// <param name="assets">The screen collection</param>
		/// <param name="instantiator">The Zenject DiContainer in case we need to instantiate our screens with Zenject's dependency injection</param>
		/// <param name="coroutineProxy">A providerm, that can start a coroutine to hide our gameobject after a delay</param>
		/// <param name="renderCamera">The Unity camera that renders the UI</param>
		/// <param name="inputEventSystem">The Unity scene's event system</param>
		/// <param name="preloadedInitialScreen">A screen that has been preloaded. This option can be used for performance reasons to load the initial screen to show when the game starts</param>
		/// <param name="multiUsePopup">The id of the multiuse popup wich is a popup who has different templates</param>
		/// <param name="spinnerAssetName">The id of the internal spinner wich used when the system is waiting tasks</param>
		/// <param name="spinnerDefaultText">The default text of the spinner object</param>
		public ScreenManager(	IAssetLoadingService assets,
								DiContainer instantiator,
								CoroutineProxy coroutineProxy,
								Camera renderCamera,
								EventSystem inputEventSystem,
								GameObject preloadedInitialScreen = null,
								Canvas darkOverlay = null,
								GameObject parent = null,
								bool worldPositionStays = false,
								string multiUsePopup = "Canvas_UI_MultiusePopup",
								string spinnerAssetName = "Canvas_UI_LoadingSpinner",
								string spinnerDefaultText = "",
								string loadingScreenAssetName = "Canvas_UI_GenericLoading",
							    GameObject loadingSreenPrefab = null,
								Canvas touchBlocker = null)
		{
			_assets = assets;
			_instantiator = instantiator;
			_coroutineProxy = coroutineProxy;
			_modalState = false;
			IsShowingLoadingScreen = false;
			_renderCamera = renderCamera;
			_inputEventSystem = inputEventSystem;
			//To hide touches
			_darkOverlay = darkOverlay;
			HideDarkOverlay();
			//To block touches
			_touchBlocker = touchBlocker;
			AllowTouches();
			//Parent
			_parent = parent;
			_worldPositionStays = worldPositionStays;
			_multiUsePopup = multiUsePopup;
			_spinnerAssetName = spinnerAssetName;
			_spinnerDefaultText = spinnerDefaultText;
			_loadingScreenAssetName = loadingScreenAssetName;
			_loadingScreenPrefab = loadingSreenPrefab;
			
			// The parent is switched on here so that screens placed under it can be seen.
			if(_parent != null)
				_parent.SetActive(true);

			if(preloadedInitialScreen != null)
			{
				//Set the screen ID so that our scene analytics see it as a screen transition.
				_requestedScreen = preloadedInitialScreen.name;
				// The preloaded screen goes through the same two steps as a loaded one, so it
				// becomes the current screen and ScreenLoaded fires.
				OnScreenInstantiated(preloadedInitialScreen);
				OnScreenReady(preloadedInitialScreen);
			}
		}

		public void AllowTouches()
		{
			if(_touchBlocker != null)
				_touchBlocker.enabled = false;
		}
		
		public void BlockTouches()
		{
			if(_touchBlocker != null)
				_touchBlocker.enabled = true;
		}

		/// <summary>
		/// Instantiates a non-modal screen based on the given screen ID.
		/// </summary>
		/// <param name="screenName"></param>
		public void ShowScreen(string screenName)
		{
			// Every popup, and the queue, is dropped before a new main screen is loaded.
			CloseAllModalScreens();
			InstantiateScreen(screenName, OnScreenReady, OnScreenInstantiated);
		}

		private void OnScreenInstantiated(GameObject screen)
		{
			//We don't really need to keep both screens in memory since the
			//main screen can't be interacted anyway while there's some modal screen instantiated
			if(_currentScreen)
				GameObject.Destroy(_currentScreen);
			// Runs before the ready callback, so the camera and parent are set before the screen
			// is reported ready.
			AssignWorldCamera(screen);
			//We set here so we don't update it before the old screen has been on top of it for a second
			CurrentScreenId = _requestedScreen;
			_currentScreen = screen;
			SetParent(_currentScreen);
		}

		private void OnScreenReady(GameObject screen)
		{
			_coroutineProxy.StartCoroutine(CleanMemory());
			ScreenLoaded?.Invoke();
		}

		/// <summary>
		/// Cleanup unused asset bundles and call garbage collector
		/// </summary>
		private IEnumerator CleanMemory()
		{
			//Necessary to wait two frames in order to make sure the assets aren't being used by other views
			yield return new WaitForEndOfFrame();
			// Two end-of-frame waits come before unloading, so assets still in use by views that
			// are being swapped are not unloaded.
			yield return new WaitForEndOfFrame();
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}

		/// <summary>
		/// Instantiates a modal screen given its ID and passes it a list of parameters.
		/// </summary>
		/// <param name="screenName"></param>
		/// <param name="enqueue">Specifies whether this modal screen goes into the popup queue, or whether it can be instantiated without caring whether another modal screen is already visible. (this later one is the exception) </param>
		/// <param name="paramsObject"></param>
		/// <param name="screenShownCallback">Called when the requested screen is fully loaded and shown </param>
		/// <param name="hasOwnDarkOverlay"></param>
		/// <param name="shouldThrowException">When false, a screen that fails to load is logged and skipped instead of throwing</param>
		/// <param name="overrideCurrent">A queued screen goes to the front of the queue and replaces the queued popup now shown</param>
		public void ShowModalScreen(string screenName, bool enqueue = true, object paramsObject = null, Action screenShownCallback = null, bool hasOwnDarkOverlay = false, bool showSpinner = true, bool shouldThrowException = true, bool overrideCurrent = false)
		{
			//First step, evaluate if we should enqueue this popup
			if(enqueue)
			{
				var entry = new PopupQueueEntry(screenName, paramsObject, screenShownCallback, hasOwnDarkOverlay, showSpinner, shouldThrowException);
				if(overrideCurrent)
				{
					// Goes ahead of the waiting entries; a popup still loading is shown first.
					var waiting = _popupQueue.ToArray();
					_popupQueue.Clear();
					_popupQueue.Enqueue(entry);
					foreach(var waitingEntry in waiting)
						_popupQueue.Enqueue(waitingEntry);
					if (_loadingModalScreen) return;
					// Closing the current queued popup shows the next entry, this one.
					if (_currentQueuedPopup)
					{
						GameObject.Destroy(_currentQueuedPopup);
						return;
					}
					ShowNextPopup();
					return;
				}
				// Queued popups are shown one at a time; this one starts at once only if no popup
				// is shown or loading.
				_popupQueue.Enqueue(entry);
				//If we are not alread creating or showing a popup, we can start showing the next one
				if (ModalState || _loadingModalScreen) return;
				
				ShowNextPopup();
			} else
			{	//The way I see it, the perfect scenario should be to differentiate between
				//_currentlyLoading and _currentlyShowing to animate each modal screen when it finished
				//loading. But there are several animation scenarios that we'll have to see later on
				_loadingModalScreen = true;
				ShowSpinner(showSpinner);
				//Instantiate the screen
				InstantiateScreen(screenName, go =>
				                              	{
					                              	if(go == null)
					                              	{
						                              	OnModalScreenLoadFailed(screenName, shouldThrowException);
						                              	return;
					                              	}
					                              	//When the screen is closed, we should listen to see if there's something else in the queue
					                              	go.GetComponent<PopupScreenView>().PopupClosed += screen =>
					                                                                                  {
					                                                                                  	// Pops the overlay entry pushed when this popup was
					                                                                                  	// shown, keeping the overlay stack balanced.
					                                                                                  	if(!hasOwnDarkOverlay)
					                                                                                  		HideDarkOverlay();

					                                                                                  	OnNonQueuedPopupClosed(screen);
					                                                                                  };

					                              	// Hidden before the popup's overlay is pushed: the
					                              	// hide pops the spinner's overlay entry first, then
					                              	// the popup's entry goes on.
					                              	HideSpinner();
					                              	ShowNonQueuedModalScreenCallback(go, screenShownCallback);
					                              	//Place overlay above current screen and below popup
					                              	if(!hasOwnDarkOverlay)
					                              		ShowDarkOverlay(go.GetComponent<Canvas>().sortingOrder);
				                              	}, go =>
				                              	   {
					                              	   SetupPopup(go, paramsObject, hasOwnDarkOverlay);
				                              	   });
			}
		}

		public void CloseAllModalScreens()
		{
			// The queue is cleared only when a popup is actually destroyed; with no popups open,
			// queued entries stay.
			if(_currentNonQueuedModalScreens.Count > 0)
			{
				foreach(var screen in _currentNonQueuedModalScreens)
				{
					GameObject.Destroy(screen);
				}
				_currentNonQueuedModalScreens.Clear();
				_popupQueue.Clear();
				ModalState = _currentQueuedPopup != null;
			}
				
			if(_currentQueuedPopup)
			{
				GameObject.Destroy(_currentQueuedPopup);
				_popupQueue.Clear();
				// Set false even when non-queued popups were open, because they were all destroyed
				// just above.
				ModalState = false;
				_currentQueuedPopup = null;
				CurrentQueuedPopupId = null;
			}
		}
		
		/** We are only using this for non-queued popups */
		private void ShowNonQueuedModalScreenCallback(GameObject screen, Action onShownCallback)
		{
			_loadingModalScreen = false;

			_currentNonQueuedModalScreens.Add(screen);

			ModalState = true;
			onShownCallback?.Invoke();
		}

		#region Helper methods

		public void ShowMessageDialog(string title,
		                              string message,
		                              string buttonText,
		                              Action onClose,
		                              Action dialogShownCallback = null,
		                              bool hasOwnDarkOverlay = false,
		                              bool enqueue = false,
		                              bool showSpinner = true,
		                              Action onClick = null,
		                              bool closeOnClick = true)
		{
			// Each helper fills the same multiuse popup parameters and only changes the popup
			// type, labels and callbacks; the positions must match that constructor.
			ShowModalScreen(_multiUsePopup,
			                enqueue,
			                new MultiusePopUpParams(MultiusePopUpView.PopUpType.OneButton,
			                                        title,
			                                        message,
			                                        string.Empty,
			                                        buttonText,
			                                        string.Empty,
			                                        string.Empty,
			                                        null,
			                                        null,
			                                        onClick,
			                                        null,
			                                        null,
			                                        onClose,
			                                        false,
			                                        "",
			                                        null,
			                                        "",
			                                        "",
			                                        null,
			                                        closeOnClick),
			                dialogShownCallback,
			                hasOwnDarkOverlay,
			                showSpinner);
		}

		public void ShowYesNoDialog(string title,
		                            string message,
		                            string yesButtonText,
		                            string noButtonText,
		                            Action yesCallback = null,
		                            Action noCallback = null,
		                            Action dialogShownCallback = null,
		                            bool enqueue = false,
		                            bool showSpinner = true, 
		                            bool closeOnClick = true)
		{
			ShowModalScreen(_multiUsePopup,
			                enqueue,
			                new MultiusePopUpParams(MultiusePopUpView.PopUpType.TwoButtons,
			                                        title,
			                                        message,
			                                        noButtonText,
			                                        yesButtonText,
			                                        string.Empty,
			                                        string.Empty,
			                                        null,
			                                        noCallback,
			                                        yesCallback, 
			                                        null, 
			                                        null, 
			                                        null,
			                                        false,
			                                        "",
			                                        null,
			                                        "",
			                                        "",
			                                        null, 
			                                        closeOnClick),
			                dialogShownCallback,
			                showSpinner: showSpinner);
		}

		public void ShowThreeOptionsDialog(string title,
		                                   string message,
		                                   string smallButton1Text,
		                                   string mainButtonText,
		                                   string smallButton2Text,
		                                   Action small1Callback = null,
		                                   Action mainButtonCallback = null,
		                                   Action small2Callback = null,
		                                   Action dialogShownCallback = null,
		                                   bool enqueue = false,
		                                   bool showSpinner = true, 
		                                   bool closeOnClick = true)
		{
			ShowModalScreen(_multiUsePopup,
			                enqueue,
			                new MultiusePopUpParams(MultiusePopUpView.PopUpType.ThreeButtons,
			                                        title,
			                                        message,
			                                        string.Empty,
			                                        mainButtonText,
			                                        smallButton1Text,
			                                        smallButton2Text,
			                                        null,
			                                        null,
			                                        mainButtonCallback,
			                                        small1Callback,
			                                        small2Callback,
			                                        null,
			                                        false,
			                                        "",
			                                        null,
			                                        "",
			                                        "",
			                                        null,
			                                        closeOnClick),
			                dialogShownCallback,
			                showSpinner: showSpinner);
		}
		
		public void ShowContainerDialog(string title,
		                                string message,
		                                string buttonText,
		                                GameObject content,
		                                Action OnClose, 
		                                Action OnButtonClicked,
		                                bool enqueue = false,
		                                Action dialogShownCallback = null,
		                                bool showSpinner = true, 
		                                bool closeOnClick = true) {
			ShowModalScreen(_multiUsePopup, 
			                enqueue, 
							new MultiusePopUpParams(MultiusePopUpView.PopUpType.TextAndImage,
			                                        title,
			                                        message,
			                                        string.Empty,
			                                        buttonText,
			                                        string.Empty,
			                                        string.Empty,
			                                        content,
			                                        null,
			                                        OnButtonClicked, 
			                                        null,
			                                        null,
			                                        OnClose,
			                                        true,
			                                        "",
			                                        null,
			                                        "",
			                                        "",
			                                        null,
			                                        closeOnClick),
							dialogShownCallback,
			                showSpinner: showSpinner);
		}
		
		public void ShowContainerDialog(string title,
		                                string message,
		                                string yesButtonText,
		                                string noButtonText,
		                                GameObject content,
		                                Action noCallback = null,
		                                Action yesCallback = null,
		                                bool enqueue = false,
		                                Action dialogShownCallback = null,
		                                bool showSpinner = true, 
		                                bool closeOnClick = true) {
			ShowModalScreen(_multiUsePopup, 
			                enqueue, 
							new MultiusePopUpParams(MultiusePopUpView.PopUpType.ImageAndTwoButtons,
			                                        title,
			                                        message,
			                                        noButtonText,
			                                        yesButtonText,
			                                        string.Empty,
			                                        string.Empty,
			                                        content,
			                                        noCallback,
			                                        yesCallback, 
			                                        null, 
			                                        null, 
			                                        null,
			                                        true,
			                                        "",
			                                        null,
			                                        "",
			                                        "",
			                                        null,
			                                        closeOnClick),
							dialogShownCallback,
			                showSpinner: showSpinner);
		}

		/// <summary>
		/// Input dialogs are never queued; they always open on top at once.
		/// </summary>
		public void ShowInputDialog(string title, string originalInputText, string inputTextPlaceholder,
		                            string confirmButtonText, string cancelButtonText, GameObject content,
		                            Action confirmCallback, Action cancelCallback, Action<string> inputTextCallback,
		                            Action dialogShownCallback = null,
		                            Action OnClose = null, 
		                            bool showSpinner = true, 
		                            bool closeOnClick = true) {
			ShowModalScreen(_multiUsePopup, 
			                false,
							new MultiusePopUpParams(MultiusePopUpView.PopUpType.TextInput,
			                                        title,
			                                        string.Empty,
			                                        cancelButtonText,
			                                        confirmButtonText,
			                                        string.Empty,
			                                        string.Empty,
			                                        content,
			                                        cancelCallback,
			                                        confirmCallback, 
			                                        null, 
			                                        null, 
			                                        OnClose, 
			                                        false,
			                                        string.Empty,
			                                        null,
			                                        originalInputText,
			                                        inputTextPlaceholder,
			                                        inputTextCallback,
			                                        closeOnClick),
							dialogShownCallback,
							showSpinner: showSpinner);
		}

		/// <summary>
		/// Shows a spinner with a text and a callback for the setalltext from the spinner.
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="callback">Callback.</param>
		public void ShowSpinner(string text = null, Action callback = null) {
			// Null text falls back to the default text; an empty string is shown as given.
			ShowSpinner(text ?? _spinnerDefaultText, true, callback);
		}

		/// <summary>
		/// Used while a popup loads: it shows the overlay with empty text and shows the spinner
		/// object only if asked to.
		/// </summary>
		private void ShowSpinner(bool showSpinnerObject = false) {
			ShowSpinner(string.Empty, showSpinnerObject, null);
		}

		//A callback will be called/used after spinner class is built/ready
		private void ShowSpinner(string text, bool showSpinnerObject, Action callback)
		{
			//Don't bother if there's already a spinner
			if(SpinnerActive || IsShowingLoadingScreen)
				return;
			SpinnerActive = true;
			if(_spinner == null) //if we had a previous spinner, just use it without downloading it again
			{
				//Dont request a new spinner if it is already being downloaded
				if(!_loadingSpinner)
				{
					_loadingSpinner = true;
					_assets.InstantiatePrefab(_spinnerAssetName, asset => //Download the spinner
					                                             {
						                                             _spinner = asset.GetComponent<LoadingSpinnerView>();
						                                             //Assign world camera to the spinner because we're gonna instantiate it on a different canvas than the one on UI
						                                             AssignWorldCamera(asset);

						                                             // SpinnerActive is checked again because HideSpinner
						                                             // may have run while the asset was loading.
						                                             _spinner.gameObject.SetActive(SpinnerActive && showSpinnerObject);
						                                             _spinner.SetText(text);
						                                             _loadingSpinner = false;
						                                             //Place overlay above everything but the spinner
						                                             _spinnerSortingOrder = _spinner.GetComponent<Canvas>().sortingOrder;
						                                             // The overlay sits one order below the spinner, so
						                                             // everything but the spinner is dimmed.
						                                             if(SpinnerActive)
						                                             	ShowDarkOverlay(_spinnerSortingOrder);
						                                             SetParent(_spinner.gameObject);
						                                             callback?.Invoke();
					                                             });
				}
			} else
			{
				ShowDarkOverlay(_spinnerSortingOrder);
				_spinner.SetText(text);
				_spinner.gameObject.SetActive(showSpinnerObject);
				callback?.Invoke();
			}
		}

		public void HideSpinner()
		{
			if(!SpinnerActive) return;
			if(_spinner == null)
			{
				SpinnerActive = false;
				return;
			}
			HideDarkOverlay();
			// SpinnerActive is cleared only when the hide animation ends, so a ShowSpinner before
			// then returns early and shows nothing. While the spinner asset is still loading there
			// is nothing to hide, and the flag is cleared at once.
			_spinner?.Hide(() => { SpinnerActive = false; });
		}

		/// <summary>
		/// This method uses injected prefabs on the constructor instead of loading it using the repository
		/// </summary>
		/// <param name="completeCallback"></param>
		public void ShowLoadingScreen(Action completeCallback)
		{
			if(_loadingScreenPrefab != null)
			{
				ShowLoadingScreenFromPrefab(completeCallback);
			}
			else
			{
				ShowLoadingScreen(_loadingScreenAssetName, completeCallback);
			}
		}

		private void ShowLoadingScreenFromPrefab(Action completeCallback)
		{
			// Any earlier loading screen is destroyed first so only one exists at a time.
			if (_loadingScreen)
			{
				GameObject.Destroy(_loadingScreen);
				_coroutineProxy.StartCoroutine(CleanMemory());
			}

			_loadingScreen = _instantiator.InstantiatePrefab(_loadingScreenPrefab);
			IsShowingLoadingScreen = true;
			// The main screen is destroyed under a loading screen, so after it is hidden a new
			// ShowScreen is needed before CurrentScreenTransform can be used.
			if(_currentScreen)
			{
				GameObject.Destroy(_currentScreen);
				_coroutineProxy.StartCoroutine(CleanMemory());
			}
			
			SetParent(_loadingScreen);
			AssignWorldCamera(_loadingScreen);
			completeCallback?.Invoke();
		}
		
		public void ShowLoadingScreen(string id, Action completeCallback)
		{
			//If we're already showing it's the same loading screen, don't reload it
			id = _assets.AssetExists(id) ? id : _loadingScreenAssetName;
			// Checked by name containment, since an instance's name holds its asset name; a match
			// means the same screen is already up, so it is not loaded again.
			if(IsShowingLoadingScreen && _loadingScreen.name.Contains(id))
			{
				completeCallback?.Invoke();
				return;
			}

			_assets.InstantiatePrefab(id, asset =>
			                              {
				                              if(_loadingScreen)
				                              {
					                              GameObject.Destroy(_loadingScreen);
					                              _coroutineProxy.StartCoroutine(CleanMemory());
				                              }

				                              _loadingScreen = asset;
				                              IsShowingLoadingScreen = true;
				                              if(_currentScreen)
				                              {
					                              GameObject.Destroy(_currentScreen);
					                              _coroutineProxy.StartCoroutine(CleanMemory());
				                              }

				                              SetParent(_loadingScreen);
				                              completeCallback?.Invoke();
			                              }, screen => AssignWorldCamera(screen));
		}

		public void HideLoadingScreen()
		{
			if(!IsShowingLoadingScreen)
				return;
			// The main screen is not brought back here; it was destroyed when the loading screen
			// came up.
			_assets.DestroyInstance(_loadingScreen);
			_loadingScreen = null;
			IsShowingLoadingScreen = false;
		}

		#endregion

		#region Private methods

		//First we clean the current screen, and later we show the next one.
		//Allows to show the next popup when the current one must be closed
		private void OnNonQueuedPopupClosed(GameObject screen)
		{
			_currentNonQueuedModalScreens.Remove(screen);

			// A queued entry waiting behind this popup starts here, because queued popups held
			// back while another popup was up are started by nothing else.
			if(_currentQueuedPopup == null && _popupQueue.Count > 0) 
			{
				ShowNextPopup();
			} else 
			{
				ModalState = _currentNonQueuedModalScreens.Count > 0 || _currentQueuedPopup != null;
			}
		}

		private void ShowNextPopup()
		{
			//If theres no popup queued, close the previous one and we're done
			if(_popupQueue.Count == 0)
			{
				// Called with an empty queue when the last queued popup closes; ModalState stays
				// true while non-queued popups are still open.
				ModalState = _currentNonQueuedModalScreens.Count > 0;
				_currentQueuedPopup = null;
				CurrentQueuedPopupId = null;
				return;
			}
			
			//Next popup setup
			var popup = _popupQueue.Dequeue();

			_loadingModalScreen = true;
			ShowSpinner(popup.ShowSpinner);

			InstantiateScreen(popup.Id, go =>
			                            {
				                            if(go == null)
				                            {
					                            OnModalScreenLoadFailed(popup.Id, popup.ShouldThrowException);
					                            ShowNextPopup();
					                            return;
				                            }
				                            //Listen if this popup is dismissed to show the next one
				                            go.GetComponent<PopupScreenView>().PopupClosed += _ =>
				                                                                              {
					                                                                              // The overlay entry is popped before the next popup
					                                                                              // pushes its own, keeping the overlay stack
					                                                                              // balanced.
					                                                                              if(!popup.HasOwnDarkOverlay)
						                                                                              HideDarkOverlay();
					                                                                              ShowNextPopup();
				                                                                              };

				                            ShowNextPopupCallback(go, popup.OnShownCallback);
				                            //Place overlay above current screen and below popup
				                            if(!popup.HasOwnDarkOverlay)
				                            	ShowDarkOverlay(go.GetComponent<Canvas>().sortingOrder);
			                            }, go =>
			                               {
				                               SetupPopup(go, popup.ParamsObject, popup.HasOwnDarkOverlay);
			                               });
		}

		private void OnModalScreenLoadFailed(string screenName, bool shouldThrowException)
		{
			if(shouldThrowException)
				throw new Exception("Modal screen could not be loaded: " + screenName);
			Debug.LogError("Modal screen could not be loaded: " + screenName);
			_loadingModalScreen = false;
			HideSpinner();
		}

		private void SetupPopup(GameObject screen, object paramsObject, bool hasOwnDarkOverlay)
		{
			//Camera
			AssignWorldCamera(screen);
			//Setup params
			var view = screen.GetComponent<PopupScreenView>(); 
			view.SetParams(paramsObject);
			view.HasOwnDarkOverlay = hasOwnDarkOverlay;
		}

		private void ShowNextPopupCallback(GameObject screen, Action shownCallback)
		{
			//We must leave the handling of removing the previous screen and showing the next one to
			//OnScreenReady
			if(_currentQueuedPopup)
				GameObject.Destroy(_currentQueuedPopup);

			// Pops the overlay entry pushed by the loading spinner, before the popup's own entry
			// is pushed.
			HideSpinner();

			_currentQueuedPopup = screen;
			// Reads the last requested name, so a different screen requested while this one loaded
			// would give the wrong id here.
			CurrentQueuedPopupId = _requestedScreen;
			_loadingModalScreen = false;
			ModalState = true;
			shownCallback?.Invoke();
		}
		
		private void InstantiateScreen(	string screenName,
										Action<GameObject> readyCallback,
										Action<GameObject> instantiatedCallback = null) {
			_requestedScreen = screenName;
			//It's possible that we are yet updating the asset bundle, so here we only select the modal screen (if it exists)
			//instead of reloading it because it would provoke inconsistency issues
			_inputEventSystem.enabled = false;
			_nestedInputDisables++;
			_assets.InstantiatePrefab(screenName, go =>
			                                      {
				                                      if(--_nestedInputDisables == 0)
				                                      	_inputEventSystem.enabled = true;
				                                      readyCallback?.Invoke(go);
			                                      }, instantiatedCallback ?? (go => { AssignWorldCamera(go);}));
		}

		private float DeviceDiagonalSizeInInches() {
			// For 1080x1920 at 440 dpi this gives about 2.45 by 4.36 inches, a diagonal of about
			// 5.0, which is not a tablet.
			var screenWidth = Screen.width/Screen.dpi;
			var screenHeight = Screen.height/Screen.dpi;

			return (Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2)));
		}

		public void AssignWorldCamera(GameObject screen, bool force = false) {
			var currentCanvas = screen.GetComponent<Canvas>();
			// Reads as (canvas exists and has no camera) or force; with force set and no Canvas on
			// the object this throws.
			if(currentCanvas && currentCanvas.worldCamera == null || force) {
				currentCanvas.worldCamera = _renderCamera;
			}
		}

		private void ShowDarkOverlay(int superiorOrderInLayer) {
			//We save the sorting order for the dark overlay so that we don't need to recalculate it when inferiorOrderInLayer != sorting order
			_darkOverlayLayers.Push(superiorOrderInLayer - 1);
			// Returns after the push, so the stack stays balanced even without an overlay canvas.
			if(_darkOverlay == null)
				return;
			_darkOverlay.gameObject.SetActive(true);
			_darkOverlay.sortingOrder = _darkOverlayLayers.Peek();
		}

		private void HideDarkOverlay() {
			//Take the overlay out of the stack
			if(_darkOverlayLayers.Count > 0)
				_darkOverlayLayers.Pop();

			if(_darkOverlay == null)
				return;
			//If there's nothing in the stack, the last overlay was closed, so we disable it
			if(_darkOverlayLayers.Count == 0) {
				_darkOverlay.gameObject.SetActive(false);
			}	else {
				//Get the last value, the next overlay down on the stack
				_darkOverlay.sortingOrder = _darkOverlayLayers.Peek();
			}
		}

		private void SetParent(GameObject screen) {
			if(_parent != null)
				screen.transform.SetParent(_parent.transform,  _worldPositionStays);
		}
		#endregion
	}
}
