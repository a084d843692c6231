/*
 * On startup, replaces the object's whole local scale with one of three inspector scales chosen by
 * screen aspect, using the same strict, widest-first comparisons as PositionByAspectPlus. For
 * example, 2560x1080 gives 2.37, so widerScale is used. Each default is Vector3.one.
 */
using UnityEngine;

namespace Games.classic_video_poker.ScriptsOnly.Dependencies.Shared
{
    public class ScaleByAspectPlus : GlobalHudDetector
    {
        //Width/Medium height
        public float ratio = GlobalHudHelper.STANDARD_ASPECT_RATIO;
        //Width/Least height
        public float ratioWider = GlobalHudHelper.WIDEST_ASPECT_RATIO;

        public Vector3 squareScale = Vector3.one;
        public Vector3 wideScale = Vector3.one;
        public Vector3 widerScale = Vector3.one;

        public bool scaleZ;
        public bool phoneOnly;

        protected override void Apply()
        {
            if (ratioWider > 1f && Screen.width / (float) Screen.height > ratioWider)
            {
                transform.localScale = widerScale;
            }
            else if (Screen.width / (float) Screen.height > ratio)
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
