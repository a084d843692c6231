/*
 * Wraps a pooled value, asks to return to the pool through an event, and supports reset and
 * destroy.
 */
using System;

namespace Raltero.Slots.Tiles.Factories
{
    public interface IPoolabe<T>
    {
        event Action<IPoolabe<T>> ReturnToPoolRequested;
        T GetValue();
        void Destroy();
        void Reset();
    }
}
