using UnityEngine;

namespace JackpotBoogie {
    public class CameraReelItemView : MonoBehaviour {
        public Transform lowerLeft;
        public Transform topRight;
        public string item;

        private GameObject _effect;

        private void OnEnable() {
            // Delayed briefly, so the transforms are positioned before they are measured.
            Invoke("ActuallyShow", 0.05f);
        }

        private void ActuallyShow() {
            // Get the world space position of the upper Left and lower right of the reel view
            Vector3 pos1 = Camera.main.WorldToViewportPoint(lowerLeft.transform.position);
            Vector3 pos2 = Camera.main.WorldToViewportPoint(topRight.transform.position);

            // create a camera view strip over the size of the reel, offset by the camera size
            Rect rect = new Rect(pos1.x, pos1.y, (pos2.x - pos1.x), (pos2.y - pos1.y));
        }

        private void OnDisable() {
            CancelInvoke("ActuallyShow");
        }
    }
}
