/*
 * Sets this transform's local scale to squareScale, wideScale or widerScale, depending on which
 * threshold the screen's width-to-height ratio exceeds, and replaces all three axes at once.
 */
using UnityEngine;

namespace IxnoLio.GlobalHud
{
    public class ScaleByAspectPlus : GlobalHudDetector
    {
        public float ratio = GlobalHudHelper.STANDARD_ASPECT_RATIO;
        public float ratioWider = GlobalHudHelper.WIDEST_ASPECT_RATIO;
        public Vector3 squareScale = Vector3.one;
        public Vector3 wideScale = Vector3.one;
        public Vector3 widerScale = Vector3.one;
        public bool scaleZ = false;
        public bool phoneOnly = false;
        
        protected override void Apply()
        {
            // A ratioWider of 1 or less disables the wider tier.
            if (ratioWider > 1f && ((float)Screen.width / (float)Screen.height) > ratioWider)
            {
                transform.localScale = widerScale;
            }
            else if ((float)Screen.width / (float)Screen.height > ratio)
            {
                transform.localScale = wideScale;
            }
            else
            {
                transform.localScale = squareScale;
            }
        }
    }
}
