/*
 * Picks one of three anchor offsets from the screen's width-to-height ratio and writes it to a
 * UIAnchor. With the default thresholds, a 1920x1080 screen (1.78) gets widerAnchorOffset,
 * 1280x800 (1.6) gets wideAnchorOffset and 1024x768 (1.33) gets squareAnchorOffset.
 */
using UnityEngine;

namespace IxnoLio.GlobalHud
{
    public class AnchorByAspectPlus : GlobalHudDetector
    {
        public float ratio = GlobalHudHelper.STANDARD_ASPECT_RATIO;
        public float ratioWider = GlobalHudHelper.WIDEST_ASPECT_RATIO;
        public Vector2 squareAnchorOffset = Vector2.zero;
        public Vector2 wideAnchorOffset = Vector2.zero;
        public Vector2 widerAnchorOffset = Vector2.zero;
        
        [SerializeField] private UIAnchor anchor;
        public bool phoneOnly = true;

        protected override void Apply()
        {
            if (anchor == null)
            {
                // Falls back to a UIAnchor on this object when none was assigned in the inspector.
                anchor = GetComponent<UIAnchor>();
            }
            if (ratioWider > 1f && ((float)Screen.width / (float)Screen.height) > ratioWider)
            {
                anchor.relativeOffset = widerAnchorOffset;
            }
            else if ((float)Screen.width / (float)Screen.height > ratio)
            {
                anchor.relativeOffset = wideAnchorOffset;
            }
            else
            {
                anchor.relativeOffset = squareAnchorOffset;
            }
        }
    }
}
