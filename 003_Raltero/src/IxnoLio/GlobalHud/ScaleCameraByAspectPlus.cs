/*
 * Sets the orthographic size of every listed camera to one of three values, chosen from the
 * screen's width-to-height ratio with the same strict thresholds as the other aspect components.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxnoLio.GlobalHud
{
    public class ScaleCameraByAspectPlus : GlobalHudDetector
    {
        public float ratio = GlobalHudHelper.STANDARD_ASPECT_RATIO;
        public float ratioWider = GlobalHudHelper.WIDEST_ASPECT_RATIO;
        public float squareSize = 1f;
        public float wideSize = 1f;
        public float widerSize = 1f;
        public bool phoneOnly = false;
        public List<Camera> camera;

        protected override void Apply()
        {

            // An empty list falls back to this object's Camera and logs an error. The added camera
            // stays in the list afterwards.
            if (camera.Count == 0)
            {
                Debug.LogError("Set to self");
                var cam = GetComponent<Camera>();
                if (cam != null)
                {
                    camera.Add(cam);
                }
            }
            
            
            if (ratioWider > 1f && ((float) Screen.width / (float) Screen.height) > ratioWider)
            {
                foreach (var c in camera)
                {
                    // orthographicSize changes only what an orthographic camera shows.
                    c.orthographicSize = widerSize;
                }
                
            }
            else if ((float) Screen.width / (float) Screen.height > ratio)
            {
                foreach (var c in camera)
                {
                    c.orthographicSize = wideSize;
                }
            }
            else
            {
                foreach (var c in camera)
                {
                    c.orthographicSize = squareSize;
                }
            }
        }
    }
}
