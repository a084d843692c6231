/*
 * Starts the free play selector with a callback, and resets it.
 */
using System;

namespace Raltero.Slots.Wof3d.Features.FreePlaySelector
{
    public interface IFreePlaySelectorExecutor
    {
        void Start(Action callback);
        void Reset();
    }
}
