/*
 * Runs coroutines grouped under a named manager, so a caller can stop one of them, stop a whole
 * group, remove a group, or clean up everything.
 */
using com.norvedor.videobingo.zenject;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public interface ICoroutineService
    {
        Coroutine StartCoroutine(string coroutineManager, System.Collections.IEnumerator coroutine);

        void RemoveManager(string coroutineManager);
        void StopCoroutine(string coroutineManager, Coroutine coroutine);
        void StopAllCoroutines(string coroutineManager);
        void Cleanup();
    }
}
