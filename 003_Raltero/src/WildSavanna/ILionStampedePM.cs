/*
 * Raises StampedeRequested with an int and accepts NotifyComplete in return.
 */
using System;

namespace WildSavanna
{
    public interface ILionStampedePM
    {
        event Action<int> StampedeRequested;
        void NotifyComplete();
    }
}
