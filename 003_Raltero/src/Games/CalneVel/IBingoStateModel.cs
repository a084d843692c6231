/*
 * Events for showing and closing progression, for model readiness and for pip label text.
 */
using System;

namespace Games.CalneVel
{
    public interface IBingoStateModel
    {
        event Action CloseProgressionRequested;
        event Action ShowProgressionRequested;
        event Action ModelReady;
        event Action<string> UpdatePipLabelRequested;
    }
}
