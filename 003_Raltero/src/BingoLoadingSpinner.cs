/*
 * Turns this object one full revolution per second around its forward axis.
 */
using UnityEngine;

public class BingoLoadingSpinner : MonoBehaviour
{
    private void Update()
    {
        transform.Rotate(Vector3.forward, -Time.deltaTime * 360);
    }
}
