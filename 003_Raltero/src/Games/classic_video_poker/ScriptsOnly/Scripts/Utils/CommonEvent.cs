/*
 * String keys for sound events; the value of each constant equals its own name.
 */
namespace Games.classic_video_poker.ScriptsOnly.Scripts.Utils
{
    public static class CommonEvent
    {
        public const string PlaySound        = "PlaySound";
        public const string PlaySoundLooping = "PlaySoundLooping";
        public const string StopSoundLooping = "StopSoundLooping";
    }
}
