/*
 * On every enable, starts preparing the video player. Once the player reports it is prepared, puts
 * its texture on the RawImage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Raltero.Slots.Video
{
    public class PrepareVideoForCanvas : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.Video.VideoPlayer videoPlayer;

        [SerializeField]
        private RawImage image;

        private void OnEnable()
        {
            StartCoroutine(DoPraparingVIdeoForCanvas());
        }

        private IEnumerator DoPraparingVIdeoForCanvas()
        {
            videoPlayer.Prepare();

            // Checks once per frame; the texture is assigned only after preparation completes.
            while (!videoPlayer.isPrepared)
            {
                yield return null;
            }

            image.texture = videoPlayer.texture;
        }
    }
}
