/*
 * Plays a machine's preview video from the asset cache while the object is enabled. Awake resolves
 * the cached file path, OnEnable starts a delayed open, and OnDisable and OnDestroy close the
 * player. Every lifecycle step first checks that a file name is set, a player is assigned and the
 * cached file exists on disk, so a missing video leaves the object inert. The _playing flag ties
 * the delayed open to StopVideo.
 */
using System.Collections;
using System.IO;
using Frame.AssetLoading;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyMachineVideo : MonoBehaviour
    {
        [SerializeField] private MediaPlayer videoPlayer;
        [SerializeField] private string videoFileName;
        [SerializeField] private float _startVideoDelay = 0.5f;

        private IAssetLoadingService _assetLoadingService;
        private string _videoFile = null;
        private bool _playing = false;

        [Inject]
        void Init(IAssetLoadingService assetLoadingService)
        {
            this._assetLoadingService = assetLoadingService;
        }
        
        /// <summary>
        /// File.Exists returns false for a null path, so this stays false when Awake resolved no
        /// path.
        /// </summary>
        bool IsValidVideo => !string.IsNullOrEmpty(this.videoFileName) && videoPlayer != null && File.Exists(this._videoFile);

        void Awake()
        {
            if (!string.IsNullOrEmpty(this.videoFileName))
            {
                // This is resolved once. The video is later opened from this absolute cached path.
                this._videoFile = this._assetLoadingService.GetPathToCachedFile(this.videoFileName);
            }
        }

        void OnDestroy()
        {
            if (!IsValidVideo)
                return;

            this.videoPlayer.CloseVideo();
        }

        void OnDisable()
        {
            if (!IsValidVideo)
                return;

            this.StopVideo();
        }

        void OnEnable()
        {
            if (!IsValidVideo)
                return;

            this._playing = true;
            StartCoroutine(PlayVideo());
        }

        IEnumerator PlayVideo()
        {
            yield return new WaitForSeconds(this._startVideoDelay);

            // This skips the open if StopVideo ran during the delay. The final true asks the
            // player to start playback as soon as the file opens.
            if (this._playing)
            {
                this.videoPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, this._videoFile, true);
            }
            yield return null;
        }

        private void StopVideo()
        {
            // Closing is skipped when no play was started, so this path closes the player at most
            // once per enable.
            if (!this._playing)
                return;

            this._playing = false;
            this.videoPlayer.CloseVideo();
        }
    }
}
