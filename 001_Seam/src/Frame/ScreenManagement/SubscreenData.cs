/*
 * Serializable subscreen entry that names its asset directly or through a feature config key, and
 * has a slot for the instance.
 */
using System;
using UnityEngine;

namespace Frame.ScreenManagement
{
    [Serializable]
    public class SubscreenData
    {
        public string Id;
        public string AssetId;
        public bool GetAssetIdFromConfig;
        public string FeatureConfigKey;
        public bool CommonElementsEnabled = true;
        public GameObject Instance;
    }
}
