/*
 * A bonus game plays as an IEnumerator built from BonusGameArgs, which the caller steps through,
 * for example as a Unity coroutine.
 */
using System.Collections;

namespace JackpotBoogie
{
    public interface IBonusGame
    {
        IEnumerator Play(BonusGameArgs args);
    }
}
