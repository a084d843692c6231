/*
 * Scales this object's renderer once at Start so it covers the camera's view at the object's
 * distance, then removes this component. The visible world width and height come from projecting
 * the screen's corner pixels at that distance. Each is divided by the renderer's bounds to give a
 * scale factor per axis.
 */
using UnityEngine;

namespace Raltero.Slots.Rendering
{
    public class ScaleToFillScreen : MonoBehaviour {
        public Camera ViewportCamera;
        public ScaleStrategy scaleStrategy;

        void Start () {

            // This code probably assumes camera looks towards +z axis.

            Bounds bounds = GetComponent<Renderer>().bounds;

            // Uses the straight-line distance between object and camera as the depth passed to
            // ScreenToWorldPoint.
            float distance = Vector3.Distance(transform.position, ViewportCamera.transform.position);
            Vector3 bottomLeft = ViewportCamera.ScreenToWorldPoint(new Vector3(0, 0, distance));
            Vector3 topRight = ViewportCamera.ScreenToWorldPoint(new Vector3(ViewportCamera.pixelWidth, ViewportCamera.pixelHeight, distance));

            float screenWidth = topRight.x - bottomLeft.x;
            float screenHeight = topRight.y - bottomLeft.y;

            float scaleToFillWidth = screenWidth / bounds.size.x;
            float scaleToFillHeight = screenHeight / bounds.size.y;

            float scale;

            // Example: a 20×10 view with 10×10 bounds gives factors of 2 and 1, so crop picks 2,
            // fit height picks 1 and fit width picks 2.
            switch (scaleStrategy)
            {
                case ScaleStrategy.FILL_SCREEN_AND_CROP:
                    scale = Mathf.Max(scaleToFillWidth, scaleToFillHeight);
                    break;
                case ScaleStrategy.FIT_HEIGHT:
                    scale = scaleToFillHeight;
                    break;
                case ScaleStrategy.FIT_WIDTH:
                    scale = scaleToFillWidth;
                    break;
                default:
                    scale = Mathf.Max(scaleToFillWidth, scaleToFillHeight);
                    break;
            }

            // Only x and y are multiplied, so z keeps its value.
            Vector3 localScale = transform.localScale;
            localScale.x *= scale;
            localScale.y *= scale;

            transform.localScale = localScale;

            // Removes only this component, not the GameObject.
            Destroy(this);
        }
    }
}
