using UnityEngine;

/// <summary>
/// Keeps its object on a point of the screen (a corner, an edge middle or the centre), moved by
/// offset, in the game's pixel-sized orthographic units; e.g. MiddleCenter on a 1024x768 screen with
/// offset (0, -44.8) puts it at (512, 339.2).
/// </summary>
public class DWCameraAnchor : MonoBehaviour
{
    public enum Anchor
    {
        UpperLeft, UpperCenter, UpperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight
    }

    public Anchor anchor = Anchor.MiddleCenter;
    public Vector3 offset = Vector3.zero;

    void LateUpdate()
    {
        int column = (int)anchor % 3;
        int row = (int)anchor / 3;
        float x = Screen.width * 0.5f * column;
        float y = Screen.height * (1f - 0.5f * row);
        transform.localPosition = new Vector3(x + offset.x, y + offset.y, transform.localPosition.z);
    }
}
