namespace Raltero.Services.AudioManager {
    /// <summary>
    /// Names of AudioMixerGroup groups that used in audio mixer
    /// </summary>
    public static class AudioChannels {
        /// <summary>
        /// These names must match the group names in the audio mixer asset, or lookups will find no
        /// group.
        /// </summary>
        public static readonly string MasterAudioGroup = "Master";
        public static readonly string SFXAudioGroup = "FX";
        public static readonly string MusicAudioGroup = "Music";
    }
}
