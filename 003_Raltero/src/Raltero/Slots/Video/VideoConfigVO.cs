/*
 * Serializable carrier of video file names and a player, passed from VideoInstaller into the
 * VideoNormalInstaller constructor.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Video
{
    [Serializable]
    public class VideoConfigVO
    {
        [SerializeField]
        public string[] VideoFiles;

        [SerializeField]
        public VideoPlayer VideoPlayer;

        public VideoConfigVO(string[] videoFiles, VideoPlayer videoPlayer)
        {
            VideoFiles = videoFiles;
            VideoPlayer = videoPlayer;
        }
    }
}
