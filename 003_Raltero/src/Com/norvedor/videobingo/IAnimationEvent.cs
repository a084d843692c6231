/*
 * Declares enter and exit hooks that each receive an Animator; extending IEventSystemHandler lets
 * Unity's ExecuteEvents dispatch to it.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.norvedor.videobingo
{
    public interface IAnimationEvent : IEventSystemHandler
    {
        void OnEnter(Animator animator);
        void OnExit(Animator animator);
    }
}
