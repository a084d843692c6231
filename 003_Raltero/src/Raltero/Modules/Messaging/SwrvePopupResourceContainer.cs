/*
 * Caches textures loaded through the SDK, keyed by cached file name, so each file is loaded once
 * until FreeResources empties the cache and asks Unity to unload unused assets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Modules.Messaging
{
    /// <summary>
    /// Class containing access to the Swrve RESOURCES textures
    /// </summary>
    public class SwrvePopupResourceContainer
    {
        private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Texture LoadTexture(string cachedFileName)
        {
            Texture texture = null;
            if (_textures.ContainsKey(cachedFileName))
            {
                texture = _textures[cachedFileName];
            }
            else
            {
                texture = SwrveComponent.Instance.SDK.LoadImage(cachedFileName);
                // Whatever LoadImage returns, null included, is stored, so a later request for the
                // same name returns it without reloading.
                _textures.Add(cachedFileName, texture);
            }
            return texture;
        }

        public void FreeResources()
        {
            _textures.Clear();
            Resources.UnloadUnusedAssets();
        }
    }
}
