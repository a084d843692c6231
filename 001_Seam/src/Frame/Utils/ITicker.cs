/*
 * Exposes one event, SecondsTicked, carrying a float value.
 */
using System;

namespace Frame.Utils
{
    public interface ITicker
    {
        event Action<float> SecondsTicked;
    }
}
