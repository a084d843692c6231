/*
 * Plays named VideoPlayers set up in the inspector. After Unity deserializes the component, the
 * name and player pairs are copied into a dictionary, which StartPlayingVideo uses for lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

namespace Raltero.Slots.Video
{
    public class VideoPlayStarter : MonoBehaviour, ISerializationCallbackReceiver
    {
        [Serializable]
        public struct VideoPlayerInfo
        {
            public string name;
            public UnityEngine.Video.VideoPlayer videoPlayer;
        }

        [SerializeField]
        private VideoPlayerInfo[] videoPlayers;

        Dictionary<string, UnityEngine.Video.VideoPlayer> videos;

        public void StartPlayingVideo(string videoName)
        {
            // An unknown name throws KeyNotFoundException.
            var video = videos[videoName];
            video.Play();
        }

        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
            videos = new Dictionary<string, UnityEngine.Video.VideoPlayer>(videoPlayers.Length);
            foreach (var playerInfo in videoPlayers)
            {
                // Duplicate names throw ArgumentException while the component is being
                // deserialized.
                videos.Add(playerInfo.name, playerInfo.videoPlayer);
            }
        }
    }
}
