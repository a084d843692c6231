/*
 * A payload-free signal named for hiding the loading screen.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class HideLoadingScreenSignal : Signal
    {

    }
}
