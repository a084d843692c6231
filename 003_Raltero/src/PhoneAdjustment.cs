/*
 * At startup, on screens with a width-to-height ratio of 1.34 or more, shifts the object by offset
 * and replaces its scale unless scale is one. Example: 1920x1080 (1.78) applies; 1024x768 (1.33)
 * does not.
 */
using UnityEngine;

public class PhoneAdjustment : MonoBehaviour
{
    public Vector3 offset = Vector3.zero;
    public Vector3 scale = Vector3.one;

	// Use this for initialization
	void Awake ()
    {
        if (!((float)Screen.width / (float)Screen.height < 1.34f))
        {
            transform.localPosition += offset;
            if (scale != Vector3.one)
            {
                transform.localScale = scale;
            }
        }
	}
}
