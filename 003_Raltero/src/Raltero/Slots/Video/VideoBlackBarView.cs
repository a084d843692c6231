/*
 * Hides the top and bottom bars on Awake. Show turns them on and places them at the edges of a
 * video of the given height.
 */
using UnityEngine;

namespace Raltero.Slots.Video
{
    public class VideoBlackBarView : MonoBehaviour
    {
        public Transform TopBar;
        public Transform BottomBar;

        void Awake()
        {
            TopBar.gameObject.SetActive(false);
            BottomBar.gameObject.SetActive(false);
        }

        public void Show(float videoHeight)
        {
            TopBar.gameObject.SetActive(true);
            BottomBar.gameObject.SetActive(true);
            // Bars sit half the height from the local origin: a height of 600 gives y 300 and
            // -300.
            TopBar.localPosition = new Vector3(0, videoHeight/2, 0);
            BottomBar.localPosition = new Vector3(0, -videoHeight/2, 0);
        }

        public void Hide()
        {
            TopBar.gameObject.SetActive(false);
            BottomBar.gameObject.SetActive(false);
        }
    }
}
