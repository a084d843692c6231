/*
 * Moves its object once, at Start, to a position derived from the camera's visible width at the
 * object's depth. It measures the object's signed distance from the plane through the camera that
 * faces along its forward axis. From that distance it derives the visible width using the vertical
 * field of view and the aspect ratio. The target point is cameraStartPoint moved forward by the
 * distance and left by half the width, and only axes with their override flag set take the
 * target's value.
 */
using UnityEngine;

namespace Raltero.Modules.Sublobby
{
    public class Adjust3DScrollToFrustrum : MonoBehaviour
    {
        [SerializeField] private Camera targetCamera;
        [SerializeField] private Transform cameraStartPoint; 
        
        [SerializeField] private bool overrideX;
        [SerializeField] private bool overrideY;
        [SerializeField] private bool overrideZ;
        
        private void Start()
        {
            var cameraPlane = new Plane(targetCamera.transform.forward, targetCamera.transform.position);

            // Signed distance: it is negative when the object is behind the camera, which reverses
            // the forward offset and makes the width negative.
            var distanceToPlane = cameraPlane.GetDistanceToPoint(transform.position);
            
            // Visible width at distance d is 2·d·tan(fov/2)·aspect, with fieldOfView read as a
            // vertical angle in degrees. For example, d = 10, fov = 60 and aspect = 2 give
            // 2·10·0.577·2 ≈ 23.09, so the target lies about 11.55 units to the camera's left.
            var width = 2f * distanceToPlane * Mathf.Tan(targetCamera.fieldOfView * 0.5f * Mathf.Deg2Rad) *
                              targetCamera.aspect;

            var currentPosition = transform.position;

            var targetPosition = cameraStartPoint.position +
                                 targetCamera.transform.forward * distanceToPlane - 
                                 targetCamera.transform.right * width * 0.5f;

            if (overrideX)
            {
                currentPosition.x = targetPosition.x;
            }
            
            if (overrideY)
            {
                currentPosition.y = targetPosition.y;
            }
            
            if (overrideZ)
            {
                currentPosition.z = targetPosition.z;
            }

            // Axes whose flag is not set keep their original values; with all three flags off, the
            // position does not change.
            transform.position = currentPosition;
        }
    }
}
