/*
 * Copies alpha onto widget every frame, so a change to alpha shows on the next frame.
 */
using UnityEngine;

public class WidgetAlpha : MonoBehaviour
{
    public UIWidget widget;
    public float alpha = 1f;

    void Update()
    {
        widget.alpha = alpha;
    }
}
