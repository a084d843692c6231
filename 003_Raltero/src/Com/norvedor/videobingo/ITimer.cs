/*
 * Keeps a duration and the time elapsed, plus a callback with a flag recording whether it has
 * fired.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public interface ITimer
    {
        float time { get; set; }
        float timeElapsed { get; set; }
        void triggerCallback();
        bool isCallbackTriggered { get; set; }
    }
}
