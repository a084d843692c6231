/*
 * Fits an orthographic camera to one of two rectangles from an OrthograficCameraFrame, once in
 * Start, which ExecuteInEditMode also runs in the editor. It picks the tablet or phone rectangle
 * by screen aspect ratio. It then centres the camera on the rectangle's x and y, keeping its own
 * z, and sets orthographicSize so the whole rectangle is visible.
 */
using UnityEngine;

namespace Frame.Render
{
    [ExecuteInEditMode]
    public class OrthograficCameraController : MonoBehaviour
    {
        public OrthograficCameraFrame frameReference;
        public bool executeInEditorMode;

        void Start()
        {
            AdjustCamera();
        }

        private void AdjustCamera()
        {
            if (frameReference == null)
                return;
            var camera = this.GetComponent<Camera>();

            if (camera == null)
                return;

            var screenRatio = Screen.width / (float)Screen.height;
            // For example, 1920x1080 gives about 1.78, which is above the default threshold of
            // 1.4, so the phone frame is used.
            var frameToApply = screenRatio <= frameReference.AspectRatioThreshold ? frameReference.TabletFrame : frameReference.PhoneFrame;
            
            transform.position = new Vector3(frameToApply.x, frameToApply.y, transform.position.z);

            var frameRatio = frameToApply.size.x / frameToApply.size.y;
            
            // A screen at least as wide as the frame ratio is fitted by height. For example, a
            // 10x5 frame gives orthographicSize 2.5.
            if (screenRatio >= frameRatio)
            {
                camera.orthographicSize = frameToApply.size.y / 2;
            } else
            {
                // Fits by width instead. For example, a 10x5 frame on 1920x1080 gives
                // 10*1080/1920*0.5 = 2.8125, and half-height times the 1.78 aspect is 5, half the
                // frame width.
                camera.orthographicSize = frameToApply.size.x * Screen.height / Screen.width * 0.5f;
            }
        }
    }
}
