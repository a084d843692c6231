/*
 * Chooses one of three positions from the screen's width-to-height ratio at startup and copies
 * only the flagged axes into the local or world position.
 */
using UnityEngine;

public class PositionByAspect : MonoBehaviour
{
    public float ratio = 1.34f;
    public float ratioWider = 0.0f;

    // IMPORTANT! Set the sub menus to local to the mainmenu,
    // otherwise things will offset one more time than wanted
    public bool isLocal = true;

    public Vector3 squarePosition = Vector3.zero;
    public Vector3 widePosition = Vector3.zero;
    public Vector3 widerPosition = Vector3.zero;

    public bool setX = false;
    public bool setY = false;
    public bool setZ = false;

    public bool phoneOnly = false;
    public bool tabletOnly = false;

	// Use this for initialization
	void Awake () {
        Vector3 newPos;
        // widerPosition wins only when ratioWider is above 1 and the ratio exceeds it; otherwise a
        // ratio above ratio picks widePosition. With defaults, 1920x1080 (1.78) gets widePosition
        // and 1024x768 (1.33) gets squarePosition.
        if (ratioWider > 1.0f && ((float)Screen.width / (float)Screen.height > ratioWider))
        {
            newPos = widerPosition;
        }
        else if ((float)Screen.width / (float)Screen.height > ratio)
        {
            newPos = widePosition;
        }
        else
        {
            newPos = squarePosition;
        }

        // Unflagged axes keep their current values.
        Vector3 modPos = isLocal ? transform.localPosition : transform.position;

        if (setX)
            modPos.x = newPos.x;
        if (setY)
            modPos.y = newPos.y;
        if (setZ)
            modPos.z = newPos.z;

        if( isLocal ) transform.localPosition = modPos;
        else transform.position = modPos;
    }
}
