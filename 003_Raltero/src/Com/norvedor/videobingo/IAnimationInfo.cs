/*
 * Describes a tracked animation: its name and Animator, whether it may be destroyed or
 * interrupted, and a callback with a flag recording whether it has fired.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public interface IAnimationInfo
    {
        void triggerCallback();
        bool isCallbackTriggered { get; set; }
        bool IsDestructible { get; set; }
        bool IsInterruptable { get; set; }
        string name { get; set; }
        Animator animator { get; set; }
    }
}
