/*
 * Sets a uniform scale at startup from the screen's width-to-height ratio. The choice has three
 * tiers: wider when ratioWider is above 1 and exceeded, wide above ratio, and square otherwise.
 */
using UnityEngine;

public class ScaleByAspect : MonoBehaviour
{
    public float ratio = 1.34f;
    public float ratioWider = 0.0f;

    public float squareScale = 1.0f;
    public float wideScale = 1.0f;
    public float widerScale = 1.0f;
    public bool scaleZ = false;

    public bool phoneOnly = false;
    public bool tabletOnly = false;

    // Use this for initialization
    void Awake () {
        if (ratioWider > 1.0f && ((float)Screen.width / (float)Screen.height > ratioWider))
        {
            // The Z scale stays 1 unless scaleZ is set.
            transform.localScale = new Vector3(widerScale, widerScale,
                scaleZ ? widerScale : 1.0f);
        }
        else if ((float)Screen.width / (float)Screen.height > ratio) 
		{
            transform.localScale = new Vector3(wideScale, wideScale,
                scaleZ ? wideScale : 1.0f);
		} 
		else 
		{
            transform.localScale = new Vector3(squareScale, squareScale,
                scaleZ ? squareScale : 1.0f);
		}
    }
}
