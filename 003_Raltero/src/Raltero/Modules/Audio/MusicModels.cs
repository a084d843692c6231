/*
 * Declares the three music themes and a controller that plays one theme or stops playback.
 */
namespace Raltero.Modules.Audio
{
    public enum MusicTheme
    {
        Sublobby,
        MainLobby,
        LoginScreen
    }

    public interface IMusicController
    {
        void PlayMusic(MusicTheme theme);
        void StopMusic();
    }
}
