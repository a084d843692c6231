/*
 * Loads and unloads the main game and meta game screens on request and drives the loading screen
 * while it does. A load request unloads the current screen and asks the loader for the new prefab.
 * It places the instance under the container for its type, then announces it over two frame ends.
 * activeScreenType records which screen is loaded and is shared by the load, unload and announce
 * routines; loadedScreenObject holds the instance for later initialisation. Progress values go to
 * the view, which smooths them into the loading bar.
 */
using System.Collections;
using com.norvedor.videobingo.loader;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo {
	public class VBScreenLoadMediator : VBSceneMediator {
		private const string COROUTINES_MANAGER_NAME = "VBScreenLoadMediator-LoadingCoroutine";

		private VBScreenLoadView _view;

		[Inject] private DiContainer diContainer;
		[Inject] private CommonGameObjectRefs commonGameObjectRefs;
		[Inject] private IVideoBingoLoader videoBingoLoader;

		/// <summary>
		/// NONE means no screen is loaded; the unload routine does nothing in that state.
		/// </summary>
		private ENUM_SCREEN_TYPE activeScreenType = ENUM_SCREEN_TYPE.NONE;

		/// <summary>
		/// Set only once the screen has been announced, and cleared on unload, so
		/// OnInitLoadedScreen has nothing to start before then.
		/// </summary>
		private GameObject loadedScreenObject = null;

		#region Injected Fields

		[Inject] public VBScreenLoadView view {
			get { return _view; }
			set {
				_view = value;
				base.view = _view;
			}
		}

		[Inject] public LoadScreenSignal loadScreenSignal { get; set; }
		[Inject] public UnloadActiveScreenSignal unloadActiveScreenSignal { get; set; }
		[Inject] public ToggleLoadingScreenSignal toggleLoadingScreen { get; set; }

		[Inject] public ScreenLoadedSignal screenLoadedSignal { get; set; }
		[Inject] public OnLoadingScreenActive onLoadingScreenActive { get; set; }
		[Inject] public OnLoadingScreenInactive onLoadingScreenInactive { get; set; }

		[Inject] public InitLoadedScreen initLoadedScreen { get; set; }

		[Inject] public MainGamePrefabLoadedSignal mainGamePrefabLoadedSignal { get; set; }
		[Inject] public MetaGamePrefabLoadedSignal metaGamePrefabLoadedSignal { get; set; }


		#endregion //Injected Fields


		public override void OnInit() {
			base.OnInit();

			// The view is initialised first because its InitView replaces its loading signals,
			// which would drop any listeners added earlier.
			view.InitView();


			#region View Event-Listener Registration

			view.onLoadingScreenActive.AddListener(OnLoadingScreenActiveInternal);
			view.onLoadingScreenInactive.AddListener(OnLoadingScreenInactiveInternal);
			// Lets other code show or hide the loading screen by dispatching this signal straight
			// into the view.
			toggleLoadingScreen.AddListener(view.ToggleLoadingScreen);

			#endregion

			#region Internal Signals Registration

			loadScreenSignal.AddListener(OnLoadScreenSignal);
			initLoadedScreen.AddListener(OnInitLoadedScreen);
			unloadActiveScreenSignal.AddListener(OnUnloadActiveScreenSignal);

			#endregion //Signal Registration
		}


		private void OnLoadScreenSignal(ENUM_SCREEN_TYPE type) {
			// A request for the screen already recorded as active is dropped, so repeated requests
			// do not reload it.
			if (type == activeScreenType) {
				return;
			}

			// The loading screen is shown before the load begins, so its progress bar starts from
			// zero.
			view.ToggleLoadingScreen(true);
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, LoadScreenRoutine(type));
			activeScreenType = type;
		}


		#region View Handling

		private void OnLoadingScreenActiveInternal() {
			onLoadingScreenActive.Dispatch();
		}

		private void OnLoadingScreenInactiveInternal() {
			onLoadingScreenInactive.Dispatch();
		}

		private void OnInitLoadedScreen() {
			// Screens without an OrderedExecution component are left as they are.
			if (loadedScreenObject != null) {
				var orderedExecutionLoaded = loadedScreenObject.GetComponent<OrderedExecution>();
				if (orderedExecutionLoaded != null) {
					orderedExecutionLoaded.Init();
				}
			}
		}

		#endregion

		private IEnumerator LoadScreenRoutine(ENUM_SCREEN_TYPE type, bool unloadPrev = true) {
			VBLog.LeaveBreadcrumb("[VBScreenLoad.LoadScreenRoutine] : Type = " + type.ToString());

			// The targets 0, 0.1, 0.3 and 0.4 only set where the bar heads; the view moves toward
			// them over time, and 0.9 is set when the prefab arrives.
			view.SetLoadingProgress(0f);

			if (unloadPrev) {
				yield return UnloadActiveScreenRoutine();
			}

			activeScreenType = type;

			view.SetLoadingProgress(0.1f);

			// Each screen type maps to its own container, and the same transform is given both to
			// the loader and to the placement step.
			var screenParent = commonGameObjectRefs.GetGameContainer(activeScreenType).transform;

			view.SetLoadingProgress(0.30f);

			// Types other than main game and meta game start no load, so OnPrefabInstanced is not
			// called for them and the target stays at 0.4.
			switch (activeScreenType) {
				case ENUM_SCREEN_TYPE.MAIN_GAME: {
					videoBingoLoader.LoadMainGame(
						(GameObject go) => { OnPrefabInstanced(go, screenParent); },
						screenParent,
						diContainer);
					break;
				}
				case ENUM_SCREEN_TYPE.META_GAME: {
					videoBingoLoader.LoadMetaGame(
						(GameObject go) => { OnPrefabInstanced(go, screenParent); },
						screenParent,
						diContainer);
					break;
				}
			}

			view.SetLoadingProgress(0.4f);
		}

		private void OnPrefabInstanced(GameObject prefabInstance, Transform screenParent) {
			view.SetLoadingProgress(0.9f);

			// The instance is stretched to fill its parent first, and the announce routine starts
			// afterwards, so listeners see it in place.
			view.SetUpPrefabInstanceInScene(prefabInstance, screenParent);

			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, OnScreenLoaded(prefabInstance));
		}

		private IEnumerator OnScreenLoaded(GameObject screenGo) {
			// Waiting for frame end lets the newly placed instance finish its frame before
			// ScreenLoaded listeners react.
			yield return new WaitForEndOfFrame();
			screenLoadedSignal.Dispatch(activeScreenType);
			loadedScreenObject = screenGo;

			// The prefab-loaded signal for the active type goes out one frame end later with the
			// instance, reaching handlers such as the back-to-bingo one in the transition
			// mediator.
			yield return new WaitForEndOfFrame();

			switch (activeScreenType) {
				case ENUM_SCREEN_TYPE.MAIN_GAME:
					mainGamePrefabLoadedSignal.Dispatch(screenGo);
					break;
				case ENUM_SCREEN_TYPE.META_GAME:
					metaGamePrefabLoadedSignal.Dispatch(screenGo);
					break;
			}
		}


		/// <summary>
		/// Unloads the asset in another coroutine.
		/// This is the entry-point for unloading assets from an external mediator (i.e. handling a signal to do so).
		/// </summary>
		private void OnUnloadActiveScreenSignal() {
			VBLog.LeaveBreadcrumb("[VBScreenLoadMediator]: OnUnloadScreenSignal : Type" + activeScreenType.ToString());
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, UnloadActiveScreenRoutine());
			activeScreenType = ENUM_SCREEN_TYPE.NONE;
		}

		private IEnumerator UnloadActiveScreenRoutine() {
			VBLog.LeaveBreadcrumb("UnloadVBAsset : activeType = " + activeScreenType.ToString());

			// With nothing loaded there is no container to clear.
			if (activeScreenType == ENUM_SCREEN_TYPE.NONE) {
				yield break;
			}
			else {
				GameObject gameContainer = commonGameObjectRefs.GetGameContainer(activeScreenType);

				// Only the first child of the container is destroyed, which is the instance placed
				// there by the load.
				if (gameContainer.transform.childCount > 0) {
					GameObject.Destroy(gameContainer.transform.GetChild(0).gameObject);
				}

				loadedScreenObject = null;

				switch (activeScreenType) {
					case ENUM_SCREEN_TYPE.MAIN_GAME: {
						videoBingoLoader.UnloadMainGame();
						break;
					}
					case ENUM_SCREEN_TYPE.META_GAME: {
						videoBingoLoader.UnloadMetaGame();
						break;
					}
				}

				activeScreenType = ENUM_SCREEN_TYPE.NONE;
				yield return null;
			}
		}

		#region Cleanup

		/// <summary>
		/// releasing every signal the class is listening to.
		/// </summary>
		public override void Cleanup() {
			loadedScreenObject = null;

			#region Remove View Event-Listener Registration

			// The removals mirror OnInit, including the view's toggle handler, so no signal keeps
			// calling into this mediator after cleanup.
			view.onLoadingScreenActive.RemoveListener(OnLoadingScreenActiveInternal);
			view.onLoadingScreenInactive.RemoveListener(OnLoadingScreenInactiveInternal);

			#endregion

			#region Remove Internal Signals Registration

			loadScreenSignal.RemoveListener(OnLoadScreenSignal);
			initLoadedScreen.RemoveListener(OnInitLoadedScreen);
			unloadActiveScreenSignal.RemoveListener(OnUnloadActiveScreenSignal);
			toggleLoadingScreen.RemoveListener(view.ToggleLoadingScreen);

			#endregion //Signal Registration

			base.Cleanup();
		}

		#endregion
	}
}
