// Stand-in for the Stm.V1_1 scene toolkit: SceneHelper.GetMainCamera (the camera that renders a layer).
using System.Linq;
using UnityEngine;

namespace Stm.V1_1
{
    public static class SceneHelper
    {
        /// <summary>
        /// The active camera that renders the layer, preferring Camera.main, then the one with the
        /// highest depth. When none renders it, Camera.main if fallbackToMain, else null.
        /// </summary>
        public static Camera GetMainCamera(int layer, bool fallbackToMain)
        {
            var main = Camera.main;
            if (main != null && (main.cullingMask & (1 << layer)) != 0)
                return main;
            var camera = Object.FindObjectsOfType<Camera>()
                .Where(c => c.isActiveAndEnabled && (c.cullingMask & (1 << layer)) != 0)
                .OrderByDescending(c => c.depth)
                .FirstOrDefault();
            if (camera != null)
                return camera;
            return fallbackToMain ? main : null;
        }
    }
}
