/*
 * Crops a camera's drawn area to a world-space rectangle given by Offset and Size, while keeping
 * everything inside it where it was on screen. ApplyScissorRect records the screen state and calls
 * Apply. Apply restores a full-screen camera, projects the rectangle into viewport space and
 * clamps it to the screen. It then sets camera.rect and rewrites the projection so the smaller
 * viewport crops the image rather than squeezing it. In the editor, a coroutine also reapplies the
 * crop after orientation or resolution changes.
 */
using System.Collections;
using UnityEngine;

namespace Raltero.Slots.Rendering
{
    [RequireComponent(typeof(Camera))]
    public class CameraScissorRect : MonoBehaviour
    {
        /// <summary>
        /// Centre of the rectangle in world x and y at z = 0; Size is its full width and height,
        /// split half to each side.
        /// </summary>
        public Vector2 Offset;
        public Vector2 Size;

        /// <summary>
        /// Screen state seen at the last apply; the editor coroutine compares against these to
        /// detect a change.
        /// </summary>
        private ScreenOrientation lastOrientation;
        private int screenWidth;
        private int screenHeight;

        void Start()
        {
            this.ApplyScissorRect();
            if (Application.isEditor)
            {
                StartCoroutine(this.CheckOrientationChange());
            }
        }

        /// <summary>
        /// Projects both corners through the camera. The result can fall partly or wholly outside
        /// 0..1, and it only means something while camera.rect is full screen with the default
        /// projection.
        /// </summary>
        Rect CalculateViewportRect(Camera camera)
        {
            var min = new Vector3(Offset.x - Size.x * 0.5f, Offset.y - Size.y * 0.5f, 0);
            var max = new Vector3(Offset.x + Size.x * 0.5f, Offset.y + Size.y * 0.5f, 0);

            min = camera.WorldToViewportPoint(min);
            max = camera.WorldToViewportPoint(max);

            return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
        }

        void Apply(Camera camera)
        {
            // Undoes any earlier crop first; otherwise the corners would be measured against the
            // old viewport and projection.
            camera.rect = new Rect(0, 0, 1, 1);
            camera.ResetProjectionMatrix();

            Rect original = CalculateViewportRect(camera);

            // Modify view rect to be entirely within actual viewport
            if (original.x < 0)
            {
                // Trims the part hanging off the left edge: x = -0.2 with width 1.0 becomes x = 0
                // with width 0.8. The bottom edge below is handled the same way.
                original.width += original.x;
                original.x = 0;
            }

            if (original.y < 0)
            {
                original.height += original.y;
                original.y = 0;
            }

            // Caps the right and top edges at 1.
            original.width = Mathf.Min(1 - original.x, original.width);
            original.height = Mathf.Min(1 - original.y, original.height);

            // Read while the rect is still full screen, so this is the uncropped projection.
            Matrix4x4 projection = camera.projectionMatrix;

            camera.rect = original;

            // Together these map full-screen clip x to x / w + 1 / w - 1 - 2 * rx / w. With rx =
            // 0.25 and w = 0.5, NDC -0.5 (screen 0.25) becomes -1, the crop's left edge, so pixels
            // keep their screen position.
            Matrix4x4 normalizeScaleMatrix = Matrix4x4.TRS(new Vector3(1 / original.width - 1, 1 / original.height - 1, 0), Quaternion.identity, new Vector3(1 / original.width, 1 / original.height, 1));
            Matrix4x4 normalizeOffsetMatrix = Matrix4x4.TRS(new Vector3(-original.x * 2 / original.width, -original.y * 2 / original.height, 0), Quaternion.identity, Vector3.one);
            camera.projectionMatrix = normalizeOffsetMatrix * normalizeScaleMatrix * projection;
        }

        /// <summary>
        /// Polls once a second for as long as the coroutine runs.
        /// </summary>
        private IEnumerator CheckOrientationChange()
        {
            while (true)
            {
                if (this.lastOrientation != Screen.orientation || this.screenWidth != Screen.width ||
                    this.screenHeight != Screen.height)
                {
                    this.ApplyScissorRect();
                }

                yield return new WaitForSeconds(1f);
            }
        }

        private void OnDrawGizmosSelected()
        {
            Camera camera = GetComponent<Camera>();

            if (camera == null)
            {
                return;
            }

            Gizmos.color = new Color(1F, 1F, 0F, 0.7F);
            // Draws in the camera's local space, with depth spanning the near-to-far clip range.
            Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
            Vector3 size = new Vector3(Size.x, Size.y, camera.farClipPlane - camera.nearClipPlane);
            Gizmos.DrawWireCube(Offset, size);
        }

        /// <summary>
        /// Public so callers can reapply after changing Offset or Size.
        /// </summary>
        public void ApplyScissorRect()
        {
            this.lastOrientation = Screen.orientation;
            this.screenWidth = Screen.width;
            this.screenHeight = Screen.height;
            this.Apply(this.GetComponent<Camera>());
        }
    }
}
