/*
 * Names of the mixer groups that the audio code looks up by string.
 */
namespace Raltero.Modules.Audio
{
    public static class AudioChannels
    {
        public static readonly string SFXAudioGroup = "FX";
        public static readonly string MusicAudioGroup = "Music";
    }
}
