/*
 * Declares a signal carrying a milestone id as an int.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class ShowCompletionPopup : Signal<int>
    {

    }
}
