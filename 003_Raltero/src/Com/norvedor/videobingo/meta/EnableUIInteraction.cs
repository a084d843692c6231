/*
 * Declares a signal carrying one bool for turning UI interaction on or off.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class EnableUIInteraction : Signal<bool>
    {

    }
}
