/*
 * Turns on the overlay camera and places one instance of the depth-mask prefab at each given
 * point. Every instance is kept so that Hide can turn the camera off and destroy them all.
 */
using System.Collections.Generic;
using Zenject;

namespace Raltero.Slots.VisualComponents.DarkReelsOverlay
{
    using UnityEngine;

    public class MaskableDarkOverlayView : MonoBehaviour, IMaskableDarkOverlayView
    {
        public GameObject DarkOverlayDepthMaskPrefab;
        public Camera DarkOverlayCamera;

        /// <summary>
        /// Filled by Zenject field injection; Show needs it whenever points is non-empty.
        /// </summary>
        [Inject]
        private IInstantiator instantiator; 
        /// <summary>
        /// This is a list of objects that have been instantiated on the reels so
        /// that they can be removed later.
        /// </summary>
        private List<GameObject> instantiatedMasks = new List<GameObject>();

        public void Show()
        {
            // With no points, only the camera is switched on.
            Show(new Vector2[0], new Vector2());
        }

        public void Show(Vector2[] points)
        {
            Show(points, new Vector2());
        }

        public void Show(Vector2[] points, Vector2 tileInfo)
        {
            DarkOverlayCamera.gameObject.SetActive(true);

            // Masks add up across calls: two Shows of three points each, without a Hide in
            // between, leave six masks.
            for (var i = 0; i < points.Length; i++)
            {                
                var objInstance = instantiator.InstantiatePrefab(DarkOverlayDepthMaskPrefab);
                instantiatedMasks.Add(objInstance);
                var pos = objInstance.transform.position;
                // x and y come from the point; z keeps the value the instance was created with.
                objInstance.transform.position = new Vector3(points[i].x, points[i].y, pos.z);           
            }
        }

        public void Hide()
        {
            DarkOverlayCamera.gameObject.SetActive(false);

            foreach(var cachedObject in instantiatedMasks) 
            {
                Destroy(cachedObject.gameObject);
            }

            instantiatedMasks.Clear();
        }

        private float GetNormalizedHeight(float height)
        {
            var viewHeight = GetComponent<Renderer>().bounds;

            // Divides by the height of the renderer's world-space bounds: 2 over a height of 4
            // gives 0.5.
            return (height / viewHeight.size.y);
        }

        private float GetNormalizedWidth(float width)
        {
            var viewWidth = GetComponent<Renderer>().bounds;

            return (width / viewWidth.size.x);
        }
    }
}
