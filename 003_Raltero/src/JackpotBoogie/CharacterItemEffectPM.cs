/*
 * Lends pre-placed cameras from two pools, one per character group, and fits each lent camera's
 * viewport to a requested rectangle clipped to the reel area. The constructor gathers every camera
 * under two injected roots. ShowEffect pops one, activates it, clips its rect between the reel top
 * and bottom markers and compensates with field of view and a vertical offset. RemoveEffect
 * deactivates the camera and pushes it back on the pool its tag names.
 */
using UnityEngine;
using Raltero.Slots.Logging;
using Zenject;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

namespace JackpotBoogie 
{
    public class CharacterItemEffectPM : ICharacterItemEffectPM, ICharacterItemEffectExecutor, System.IDisposable
    {
        #region Signals
        public event System.Action OnShowEffect;
        #endregion

        #region Public
        /// <summary>
        /// Shows a girls or boys character effect
        /// </summary>
        /// <returns> The character effect object created, or null if the object failed to create. </returns>
        /// <param name="parameters">  CameraViewRect </param>
        public GameObject ShowEffect(StackedCamerasGroup tag, params object[] parameters)
        {
            // Any tag other than Boy draws from the girls' pool; an empty pool yields null after a
            // logged warning.
            var cam = GetCamera(tag == StackedCamerasGroup.Boy ? _poolBoy : _poolGirl);

            if (cam == null)
            {
                return null;
            }

            // The tag records which pool RemoveEffect returns the camera to; Unity only accepts
            // tag names defined in the project's tag list.
            cam.tag = tag.ToString();

            // The caller must pass a viewport-space Rect as the first argument.
            Rect cameraViewRect = (Rect)parameters[0];

            float worldReelTop = Camera.main.WorldToViewportPoint(reelTop.position).y;
            float worldReelBottom = Camera.main.WorldToViewportPoint(reelBottom.position).y;

            float origHeight = cameraViewRect.height;
            float offsetSize = 0;
            if (cameraViewRect.yMax > worldReelTop)
            {
                cameraViewRect.yMax = worldReelTop;
                offsetSize = -1;
            }

            if (cameraViewRect.yMin < worldReelBottom)
            {
                cameraViewRect.yMin = worldReelBottom;
                offsetSize = 1;
            }

            // Worked example: a height of 0.4 clipped at the top to 0.3 gives reduction 0.25,
            // yOffset 1.25, local y -1.25 and field of view 45. Clipping the bottom flips the sign
            // to +1, and if both edges are clipped the bottom's sign remains. Unclipped, y becomes
            // 0 and the field of view is 60.
            float reduction = 1f - cameraViewRect.height / origHeight;

            float yOffset = reduction * 0.5f * 10.0f;

            // We need to bump up the field of view and adjust distance instead of scaling the cameras
            cam.fieldOfView = 60.0f * (cameraViewRect.height / origHeight);

            cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, offsetSize * yOffset, cam.transform.localPosition.z);

            cam.rect = cameraViewRect;

            return cam.gameObject;
        }

        public void RemoveEffect(GameObject effect)
        {
            if (effect != null)
            {
                var cam = effect.GetComponent<Camera>();
                
                StoreCamera(cam, cam.tag == StackedCamerasGroup.Boy.ToString() ? _poolBoy : _poolGirl);
            }
        }
        #endregion

        #region Get/Store
        Camera GetCamera(Stack<Camera> _pool)
        {
            if (_pool.Count == 0)
            {
                Log.WARNING("CharacterItemEffectPM: Requesting more cameras than are available.");
                return null;
            }
            var cam = _pool.Pop();
            cam.gameObject.SetActive(true);
            return cam;
        }

        void StoreCamera(Camera cam, Stack<Camera> _pool)
        {
            cam.gameObject.SetActive(false);

            _pool.Push(cam);
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {

        }

        [Inject(Id = "Reels_Top")]
        private Transform reelTop;

        [Inject(Id = "Reels_Bottom")]
        private Transform reelBottom;

        private Stack<Camera> _poolGirl;
        private Stack<Camera> _poolBoy;

        /// <summary>
        /// Inactive cameras are included, so the pools can be filled from disabled children.
        /// </summary>
        public CharacterItemEffectPM([Inject(Id = "StackedCameras_girls")] Transform cameras_girls, [Inject(Id = "StackedCameras_boys")] Transform cameras_boys)
        {
            _poolGirl = new Stack<Camera>(cameras_girls.GetComponentsInChildren<Camera>(true));
            _poolBoy = new Stack<Camera>(cameras_boys.GetComponentsInChildren<Camera>(true));
        }
        #endregion
    }

}
