/*
 * Chooses the cache folder by where the app runs. In the editor it is the given relative folder
 * under the project's Assets folder. On an Android device it is the persistent data path, and on
 * any other platform the streaming assets path.
 */
using System.IO;
using Raltero.Services.AssetHandling;
using UnityEngine;

namespace Raltero.Modules.Games
{
    public class IntegrationFolderResolver : IFolderResolverProxy
    {
        string gameRelativeFolder;
        public IntegrationFolderResolver(string gameRelativeFolder)
        {
            this.gameRelativeFolder = gameRelativeFolder;
        }

        public string CacheFolder()
        {
            if (Application.isEditor)
            {
                // The relative folder passed to the constructor is used only in this editor
                // branch.
                return Path.Combine(Application.dataPath, gameRelativeFolder);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                return Application.persistentDataPath;
            }
            return Application.streamingAssetsPath;
        }
    }
}
