/*
 * Loads the video bingo content for the current cohort and device. Initialize starts a coroutine
 * that frees unused assets, reads the cohort name from a feature config, picks phone or tablet,
 * and then asks the container manager for the bundle. Once the bundle is ready, the common prefab
 * is instantiated under this object. Main and meta game prefabs load on request through the same
 * path, with names built from the cohort and device kind. A failed bundle load shows a retry or
 * cancel dialog, and destroying this object unloads the bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using Zenject;

namespace com.norvedor.videobingo.loader
{
	public class VideoBingoLoader : MonoBehaviour, IVideoBingoLoader, IInitializable
	{	
		[Inject] IContainerManager containerManager;
		[Inject] DiContainer vbMainContainer;

		#region Local Editor Assets Variables
		[Header("(EditorOnly)")]
		[SerializeField] bool overrideBundle;
		[Header("(EditorOnly)")]
		[SerializeField] DeviceKind overrideDeviceKind;
        #endregion
		
		/// <summary>
		/// The feature value is read as a JSON object whose "tlc" entry names the cohort.
		/// </summary>
		private const string TLC_FEATURE_CONFIG_KEY = "videobingo";
		private const string TLC_KEY = "tlc";
		private const string FALLBACK_TLC_VALUE = "jan19_tlc";
	
		/// <summary>
		/// {0} is the cohort name and {1} is "phone" or "tablet"; for cohort abc on a phone this
		/// gives video_bingo_abc_phone.
		/// </summary>
		private const string VB_GAME_ASSET_BUNDLE_NAME = "video_bingo_{0}_{1}";
        private const string VB_COMMON_PREFAB_NAME = "VB_common_{0}_{1}";
		private const string VB_MAINGAME_PREFAB_NAME = "VB_maingame_{0}_{1}";
		private const string VB_METAGAME_PREFAB_NAME = "VB_metagame_{0}_{1}";
		
		private const string PHONE = "phone";
		private const string TABLET = "tablet";
		
		private long gameLaunchTimeStamp;
		
		private string tlcName;
		private string deviceKind;
		
		/// <summary>
		/// Set by the LoadCommonGame callback to the instantiated common prefab.
		/// </summary>
		private GameObject commonGameObject;

        public void Initialize()
        {
            StartCoroutine(StartLoadingRoutine());
        }

        /// <summary>
        /// Cohort and device must be resolved before LoadGameAssetBundleAndBegin, because the
        /// bundle and prefab names are formatted from them.
        /// </summary>
        private IEnumerator StartLoadingRoutine()
        {
            yield return UnloadUnusedAssetsCoroutine();

            gameLaunchTimeStamp = Utility.TimeStamp();
            try
            {
                // The default passed to the manager is a JSON object holding only the fallback
                // cohort. Malformed JSON throws, a missing "tlc" key throws KeyNotFoundException,
                // and a literal null deserializes to null so indexing throws; each of these ends
                // in the catch.
                Dictionary<string,string> tlcFeatureConfigJson = JsonConvert.DeserializeObject<Dictionary<string,string>>(containerManager.GetFeatureString(TLC_FEATURE_CONFIG_KEY,"{\"tlc\":\"" + FALLBACK_TLC_VALUE + "\"}"));
                tlcName = tlcFeatureConfigJson[TLC_KEY];
            }
            catch(Exception e)
            {
                tlcName = FALLBACK_TLC_VALUE; // fall back
                VBLog.LogHandledException(e);
            }

	        VBLog.LeaveBreadcrumb("Cohort: " + tlcName);
	        
			// Both device fields come from IsPhone: the string feeds bundle and prefab names, and
			// the static ConfigModel value is shared with other code.
			deviceKind = containerManager.IsPhone() ? PHONE : TABLET;
			
			ConfigModel.DeviceType = containerManager.IsPhone()
				? ConfigModel.ENUM_DEVICE_TYPE.PHONE
				: ConfigModel.ENUM_DEVICE_TYPE.TABLET;
			
            LoadGameAssetBundleAndBegin();
        }

        private void OnDestroy()
		{
			UnloadAll();
		}

        /// <summary>
        /// Until the start routine has set tlcName and deviceKind, string.Format turns them into
        /// empty parts of the prefab name.
        /// </summary>
        public void LoadMainGame(Action<GameObject> OnLoad, Transform parent, DiContainer container)
		{
			var prefabName = GetPrefabName(VB_MAINGAME_PREFAB_NAME);
			LoadPrefabFromBundle(prefabName, OnLoad, parent, container);
		}

		public void UnloadMetaGame()
		{
		}

		public void LoadMetaGame(Action<GameObject> OnLoad, Transform parent, DiContainer container)
		{
			var prefabName = GetPrefabName(VB_METAGAME_PREFAB_NAME);
			LoadPrefabFromBundle(prefabName, OnLoad, parent, container);
		}

		public void UnloadMainGame()
		{
		}

		private void LoadGameAssetBundleAndBegin()
        {
            // LoadCommonGame is passed as the ready callback, so the common prefab is only
            // requested after the bundle has loaded.
            DownloadGameAssetBundleIfNotExist(LoadCommonGame);
        }

        private void LoadCommonGame()
        {
	        var prefabName = GetPrefabName(VB_COMMON_PREFAB_NAME);

	        // Parented under this loader and instantiated through the main container so the
	        // prefab's components receive injections.
	        LoadPrefabFromBundle(prefabName,
		        go => commonGameObject = go,
		        transform,
		        vbMainContainer);
        }

        private string GetPrefabName(string prefabNameFormat)
        {
	        // For VB_common_{0}_{1} with cohort abc on a tablet this returns VB_common_abc_tablet.
	        return string.Format(prefabNameFormat, tlcName, deviceKind);
        }

        private void UnloadCommonGame()
        {
        }

	    private void UnloadAll()
		{
			UnloadCommonGame();
			string bundleName = GetAssetBundleName();
			containerManager.UnloadBundle(bundleName, true);
		}

	    private void DownloadGameAssetBundleIfNotExist(Action OnGameBundleReady)
        {
	        var bundleName = GetAssetBundleName();

			containerManager.LoadBundle(bundleName,
				() =>
				{
					VBLog.LeaveBreadcrumb("Video Bingo TLC bundle loaded successfully!");
					OnGameBundleReady();
				},
				OnAssetBundleLoadFailure);
        }

	    private void OnAssetBundleLoadFailure()
        {
	        VBLog.LogHandledException(new Exception("Error occured while loading video bingo TLC bundle!"));

	        // RETRY reruns LoadGameAssetBundleAndBegin with the cohort and device already
	        // resolved, so it requests the same bundle name again; CANCEL returns to the
	        // dashboard.
	        containerManager.ShowYesNoDialog("We hit a snag!",
		        "We're experience troubles downloading video bingo assets",
		        "RETRY",
		        "CANCEL",
		        LoadGameAssetBundleAndBegin,
		        containerManager.ReturnToDashboard);
        }

		private string GetAssetBundleName()
		{
			return string.Format(VB_GAME_ASSET_BUNDLE_NAME, tlcName, deviceKind);
		}

		#region Load Game Prefabs
		[Header("(EditorOnly)")]
		[SerializeField] LoadingMode loadingMode = LoadingMode.FromAssetBundle;
		[Header("(EditorOnly)")]
		[SerializeField] string overridenBundleName = "";

		public enum LoadingMode
		{
			FromAssetBundle = 1,
			FromLocalPrefab = 2
		}

		public enum DeviceKind
		{
			Default, TabletOrIpad, Phone
		}

		void LoadPrefabFromBundle(
			string prefabName,
			Action<GameObject> OnLoad,
			Transform parent,
			DiContainer container
		)
		{
			VBLog.LeaveBreadcrumb("Trying to instantiate prefab: " + prefabName);

			// Instantiation happens inside the asset callback, and the success breadcrumb is left
			// after it, so a throw during instantiation leaves only the first breadcrumb.
			containerManager.GetAsset(prefabName, (GameObject prefab) =>
			{
				InstantiateLoadedPrefab(prefab, OnLoad, parent, container);
				VBLog.LeaveBreadcrumb("Instantiated prefab: " + prefabName);
			});
		}
		#endregion


		#region Editor Assets Variables
		void InstantiateLocalPrefab(
			string prefabName,
			Action<GameObject> OnLoad,
			Transform parent,
			DiContainer container)
		{
			var localPrefabPath = UIConfigConsts.BUNDLE_PREFAB_PATH + tlcName + "/" + prefabName + ".prefab";

			VBLog.LeaveBreadcrumb("Loading prefab from local project path : " + localPrefabPath);

			GameObject prefab = null;

			InstantiateLoadedPrefab(prefab, OnLoad, parent, container);
		}
		#endregion


		void InstantiateLoadedPrefab(
			GameObject prefab,
			Action<GameObject> OnLoad,
			Transform parent,
			DiContainer container)
		{
			// Zenject's InstantiatePrefab injects the prefab's components; SetActive covers
			// prefabs saved inactive.
			var go = container.InstantiatePrefab(prefab);
			go.SetActive(true);

			if (parent != null)
			{
				// Passing false keeps the prefab's local values rather than its world pose; the
				// position and rotation are then zeroed so the object sits at the parent's origin.
				go.transform.SetParent(parent, false);
			}

			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;

			// OnLoad receives the object only after it is active, parented and placed.
			OnLoad(go);

			EditorReAssignShaderToLoadedMaterials(go);
		}

		IEnumerator UnloadUnusedAssetsCoroutine()
		{
			// Polls once per frame until Unity finishes unloading, then forces a managed
			// collection and waits for finalizers before loading continues.
			AsyncOperation unload = Resources.UnloadUnusedAssets();
			while (!unload.isDone)
				yield return null;
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
		}

		public static void EditorReAssignShaderToLoadedMaterials(GameObject go)
		{
		}

		/// <summary>
		/// Returns null until the start routine has resolved the cohort.
		/// </summary>
		public string GetTLCName()
		{
			return tlcName;
		}
	}
}
