/*
 * Audio control signals for play, stop, pause and mute, each carrying an AudioVO.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class PlayAudio : Signal<AudioVO>
    {
    }

    public class StopAudio : Signal<AudioVO>
    {
    }

    public class PauseAudio : Signal<AudioVO>
    {
    }

    public class MuteAudio : Signal<AudioVO>
    {
    }
}
