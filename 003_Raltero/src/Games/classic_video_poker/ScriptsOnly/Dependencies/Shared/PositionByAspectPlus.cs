/*
 * On startup, moves the object to one of three inspector positions chosen by screen aspect, and
 * overwrites only the axes selected by setX, setY and setZ.
 */
using UnityEngine;

namespace Games.classic_video_poker.ScriptsOnly.Dependencies.Shared
{
    public class PositionByAspectPlus : GlobalHudDetector
    {
        //Width/Medium height
        public float ratio = GlobalHudHelper.STANDARD_ASPECT_RATIO;
        //Width/Least height
        public float ratioWider = GlobalHudHelper.WIDEST_ASPECT_RATIO;

        public Vector3 squarePosition;
        public Vector3 widePosition;
        public Vector3 widerPosition;

        public bool setX;
        public bool setY;
        public bool setZ;

        public bool isLocal = true;
        public bool phoneOnly;

        protected override void Apply()
        {
            Vector3 position;
            // Comparisons are strict and run from widest down. For example, 1920x1080 gives 1.78,
            // above 1.76, so the wider position is used. 1500x1000 gives 1.5, so the wide position
            // is used. 1024x768 gives 1.33, so the square one is used. A ratioWider of 1 or less
            // turns off the widest tier.
            if (ratioWider > 1f && Screen.width / (float) Screen.height > ratioWider)
            {
                position = widerPosition;
            }
            else if (Screen.width / (float) Screen.height > ratio)
            {
                position = widePosition;
            }
            else
            {
                position = squarePosition;
            }

            // Starting from the current position keeps the unselected axes unchanged.
            var originalPosition = isLocal ? transform.localPosition : transform.position;

            if (setX)
            {
                originalPosition.x = position.x;
            }
            if (setY)
            {
                originalPosition.y = position.y;
            }
            if (setZ)
            {
                originalPosition.z = position.z;
            }

            if (isLocal)
            {
                transform.localPosition = originalPosition;
            }
            else
            {
                transform.position = originalPosition;
            }
        }
    }
}
