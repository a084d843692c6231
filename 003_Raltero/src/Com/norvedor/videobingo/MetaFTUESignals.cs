/*
 * Payload-free metagame FTUE signals for the intro, how-to-play and info popups, plus one for a
 * popup closing.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class MetaFTUEShowIntroSignal : Signal
    {
    }

    public class MetaFTUEShowHowToPlaySignal : Signal
    {
    }

    public class MetaFTUEShowInfoSignal : Signal
    {

    }

    public class OnMetaFTUEPopupClosed : Signal
    {
    }
}
