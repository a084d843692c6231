/*
 * Raises events when the app moves to background or foreground.
 */
using System;

namespace Frame.Utils
{
    public interface IAppPausedProxy
    {
        event Action AppMovedToBackground;
        event Action AppMovedToForeground;
    }
}
