/*
 * Scrolls this renderer's main texture vertically in step with another object's X rotation. The
 * offset can be blended toward a manual value, and the tiling is set on X.
 */
using UnityEngine;

public class ReelLinkedRotation : MonoBehaviour
{
    public GameObject ReelRotateAnimation;
    private Renderer renderer;
    private float rotateX;
    private float rotateY;
    private float sign;
    public float tilingOffset = 1;
    public float weightManual;
    public float manualOffset;
    void Start()
    {
        renderer = this.GetComponent<Renderer>();
    }

    void LateUpdate()
    {
        rotateX = ReelRotateAnimation.transform.eulerAngles.x;
        rotateY = ReelRotateAnimation.transform.eulerAngles.y;
        // The sign flips to -1 when the yaw is a whole multiple of 360, such as 0.
        if (rotateY%360==0)
        { sign = -1; }
        else
        { sign = 1;}
        // With rotateX 90 and sign 1, amount is about 0.5, giving a texture offset of about 1.0.
        float amount = (((sign * (0.00555555f)))* rotateX);
        // A weight of 0 uses only the rotation-driven amount and 1 uses only manualOffset. At 0.5,
        // an amount of 0.5 and an offset of 0 give 0.25.
        amount = ((1- weightManual)* (amount))+(weightManual*manualOffset);
        renderer.material.SetTextureOffset ("_MainTex",new Vector2(0 ,2*amount));
        renderer.material.SetTextureScale ("_MainTex",new Vector2(tilingOffset,1)); 
    }
}
