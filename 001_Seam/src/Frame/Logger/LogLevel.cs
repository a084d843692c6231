/*
 * Severity levels in rising order; the loggers filter by comparing them with >.
 */
using System;

namespace Frame.Logger
{
    [Serializable]
    public enum LogLevel
    {
        DEBUG,
        WARNING,
        ERROR
    }
}
