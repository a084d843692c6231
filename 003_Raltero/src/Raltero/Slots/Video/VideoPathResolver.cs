/*
 * In Awake, looks up the cached file for videoAssetName and points the Unity VideoPlayer on the
 * same object at it as a URL source.
 */
using Raltero.Services.Assets;
using UnityEngine;
using UnityEngine.Video;
using Zenject;

namespace Raltero.Slots.Video
{
    [RequireComponent(typeof(UnityEngine.Video.VideoPlayer))]
    public class VideoPathResolver : MonoBehaviour
    {
        [SerializeField]
        private string videoAssetName;

        private IAssetLoadingService assetLoadingService;

        /// <summary>
        /// Takes effect only if called before Awake, since Awake reads the name once.
        /// </summary>
        public void Construct(string videoAssetName)
        {
            this.videoAssetName = videoAssetName;
        }

        [Inject]
        public void InjectDependencies(IAssetLoadingService assetLoadingService)
        {
            this.assetLoadingService = assetLoadingService;
        }

        public void Awake()
        {
            // Requires InjectDependencies to have run first; otherwise assetLoadingService is
            // still null here.
            var videoPath = assetLoadingService.GetPathToCachedFile(videoAssetName);

            if (string.IsNullOrEmpty(videoPath))
            {
                UnityEngine.Debug.LogError($"The path to the video asset '{videoAssetName}' is empty", gameObject);

                // When the path is null or empty, the player is left unchanged.
                return;
            }

            var videoPlayer = GetComponent<UnityEngine.Video.VideoPlayer>();
            videoPlayer.url = "file://" + videoPath;
            videoPlayer.source = VideoSource.Url;
        }
    }
}
