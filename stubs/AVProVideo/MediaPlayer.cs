// Stand-in for AVPro Video (RenderHeads video playback for Unity): the MediaPlayer component and its uGUI display.
// Nothing is decoded here: the player records which video is open and whether it is playing.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation
        {
            AbsolutePathOrURL,
            RelativeToProjectFolder,
            RelativeToStreamingAssetsFolder,
            RelativeToDataFolder,
            RelativeToPersistentDataFolder
        }

        public FileLocation VideoLocation { get; private set; }
        public string VideoPath { get; private set; }
        public bool IsOpen { get; private set; }
        public bool IsPlaying { get; private set; }

        /// <summary>Opens the file (true when a path is given); autoPlay starts playback at once.</summary>
        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            VideoLocation = location;
            VideoPath = path;
            IsOpen = !string.IsNullOrEmpty(path);
            IsPlaying = IsOpen && autoPlay;
            return IsOpen;
        }

        public void CloseVideo()
        {
            IsOpen = false;
            IsPlaying = false;
            VideoPath = null;
        }
    }

    /// <summary>uGUI graphic that shows a player's video; tinted through Graphic.color.</summary>
    public class DisplayUGUI : UnityEngine.UI.MaskableGraphic
    {
    }
}
