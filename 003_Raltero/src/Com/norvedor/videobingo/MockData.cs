using System.IO;
using UnityEngine;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Local test data for the mini-games, read from StreamingAssets/MockResponse. Mock mode is off:
    /// nothing in the game turns it on, so commands go to the server.
    /// </summary>
    public static class MockData
    {
        private static readonly bool active = false;

        public static bool IsActive()
        {
            return active;
        }

        public static string GetMiniGameConfigData()
        {
            return ReadMockFile("MiniGameConfig");
        }

        public static string GetMiniGameMoveData()
        {
            return ReadMockFile("MiniGameMove");
        }

        private static string ReadMockFile(string mockFileName)
        {
            return File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "MockResponse", mockFileName + ".txt"));
        }
    }
}
