/*
 * Chooses one of three target positions from the screen's width-to-height ratio. It copies only
 * the axes flagged by setX, setY and setZ onto this transform, in local or world space as isLocal
 * selects.
 */
using UnityEngine;

namespace IxnoLio.GlobalHud
{
    public class PositionByAspectPlus : GlobalHudDetector
    {
        public float ratio = GlobalHudHelper.STANDARD_ASPECT_RATIO;
        public float ratioWider = GlobalHudHelper.WIDEST_ASPECT_RATIO;
        public Vector3 squarePosition;
        public Vector3 widePosition;
        public Vector3 widerPosition;
        public bool isLocal = true;
        public bool setX = false;
        public bool setY = false;
        public bool setZ = false;
        public bool phoneOnly = false;

        protected override void Apply()
        {
            Vector3 targetPosition;
            // The wider tier applies only when ratioWider is above 1, so setting it to 1 or less
            // leaves just the wide and square tiers. Both comparisons are strict, so a ratio of
            // exactly 1.34 counts as square.
            if (ratioWider > 1f && ((float)Screen.width / (float)Screen.height) > ratioWider)
            {
                targetPosition = widerPosition;
            }
            else if ((float)Screen.width / (float)Screen.height > ratio)
            {
                targetPosition = widePosition;
            }
            else
            {
                targetPosition = squarePosition;
            }

            // Starting from the current position keeps the unflagged axes: with only setY set,
            // current (2, 3, 1) and target (0, 5, 0) give (2, 5, 1).
            Vector3 fakePosition = isLocal ? transform.localPosition : transform.position;

            if (setX)
            {
                fakePosition.x = targetPosition.x;
            }

            if (setY)
            {
                fakePosition.y = targetPosition.y;
            }

            if (setZ)
            {
                fakePosition.z = targetPosition.z;
            }

            if (isLocal)
            {
                transform.localPosition = fakePosition;
            }
            else
            {
                transform.position = fakePosition;
            }
        }
    }
}
