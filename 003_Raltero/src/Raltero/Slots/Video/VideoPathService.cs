/*
 * Maps each configured video name to its full path in the cache folder, built once in the
 * constructor, and answers lookups by name.
 */
using System.Collections.Generic;
using System.IO;
using Raltero.Modules.Games;

namespace Raltero.Slots.Video
{
    public class VideoPathService : IVideoPathService
    {
        private Dictionary<string, string> videoPathMap;
        
        public VideoPathService(string[] videos, IFolderResolverProxy folderResolver)
        {
            videoPathMap = new Dictionary<string, string>();
            foreach (var video in videos)
            {
                if (video != null)
                {
                    var fullVideoPath = Path.Combine(folderResolver.CacheFolder(), video);
                    // Dictionary.Add throws on a repeated name, so names must be unique; null
                    // entries are skipped.
                    videoPathMap.Add(video, fullVideoPath);
                } 
            }
        }
        
        public bool TryGetVideoPath(string videoName, out string videoPath)
        {
            return videoPathMap.TryGetValue(videoName, out videoPath);
        }
    }
}
