/*
 * Reads a list of bundle names from a manifest file in StreamingAssets when Zenject injects the
 * service, and on request unpacks them one after another through the asset loading service before
 * calling the caller's callback once. Each bundle is loaded as a prepackaged bundle and then
 * unloaded. A bundle that fails to load is logged and skipped, so the chain always moves on to the
 * next entry.
 */
using Frame.AssetLoading;
using UnityEngine;
using Zenject;
using Frame.Logger;
using System.IO;
using System;

namespace Raltero.Modules.PrepackagedBundles
{
    public class PrepackagedBundles : IPrepackagedBundles
    {
        public const string PrepackagedBundlesManifestFile = "PrepackagedBundles.data";

        private string[] _prepackagedBundleList;
        private IAssetLoadingService _assetLoadingService;

        [Inject]
        void Init(IAssetLoadingService assetLoadingService)
        {
            _assetLoadingService = assetLoadingService;
            // The list is read at injection time, so a manifest changed afterwards is not picked
            // up.
            LoadBundleList();
        }

        private void LoadBundleList()
        {
            // File.ReadAllLines gives one bundle name per line; a missing file leaves the list
            // null, which later means there is nothing to unpack.
            var filePath = Application.streamingAssetsPath + "/" + PrepackagedBundlesManifestFile;
            if (File.Exists(filePath))
            {
                _prepackagedBundleList = File.ReadAllLines(filePath);
            }
            else
            {
                _prepackagedBundleList = null;
            }
        }

        public void UnPackPrepackagedBundles(Action onCompleteCallback)
        {
            if (_prepackagedBundleList != null)
            {
                /// Unpack All Bundles
                UnpackBundle(0, onCompleteCallback);
            } else {
                onCompleteCallback.Invoke();
            }
        }

        //Recursive Unbundle
        private void UnpackBundle(int bundleIndex, Action onCompleteCallback)
        {
            // Each step starts the next index only from the previous bundle's callback, so loads
            // never overlap; for a three-line manifest the indices run 0, 1, 2, and index 3 fires
            // the final callback.
            if (bundleIndex < _prepackagedBundleList.Length)
            {
                UnpackBundle(_prepackagedBundleList[bundleIndex], () =>
                {
                    UnpackBundle(bundleIndex + 1, onCompleteCallback);
                });
            } else {
                ///All Bundles Unpacked Completion Callback
                onCompleteCallback.Invoke();
            }
        }


        private void UnpackBundle(string bundleName, Action onCompleteCallback)
        {
            // Blank lines in the manifest yield empty names, which are passed over without a load.
            if (!String.IsNullOrEmpty(bundleName))
            {
                RalteroLog.LogDebug("Unpacking prepackaged bundle '" + bundleName + "'");

                _assetLoadingService.LoadPrepackagedBundle(bundleName,
                    () => 
                    {
                        RalteroLog.LogDebug("Unpacking of prepackaged bundle '" + bundleName + "' completed");
                        _assetLoadingService.UnloadBundle(bundleName, false);
                        onCompleteCallback.Invoke();
                    },
                    s => 
                    {
                        RalteroLog.LogError("Unable to unpack prepackaged bundle '" + bundleName + "'. Error: " + s);
                        onCompleteCallback.Invoke();
                    });
            }
            else
            {
                onCompleteCallback.Invoke();
            }
        }
    }
}
