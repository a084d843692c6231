/*
 * Token balance signals: set and update each take a long and a bool, and the change notice carries
 * three longs.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class SetTokenBalanceSignal : Signal<long, bool>
    {
    }

    public class UpdateTokenBalanceSignal : Signal<long, bool>
    {
    }

    public class OnTokenBalanceChanged : Signal<long, long, long>
    {
    }
}
