/*
 * Lets code that is not a MonoBehaviour run Unity coroutines by hosting them on hidden components,
 * one per string name, all added to a single "CoroutineWrapper" GameObject. Init must run before
 * StartCoroutine, since creating a host uses the map and the wrapper that Init sets up. Stopping
 * and removal look the name up and do nothing when it is absent. RemoveManager stops and destroys
 * one host, and Cleanup tears down every host and resets the state so Init can run again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public static class CoroutineManager
    {
        /// <summary>
        /// Empty component that exists only to own coroutines.
        /// </summary>
        private class CoroutineBehaviour : MonoBehaviour
        {}

        private static GameObject coroutineWrapperParent;

        private static Dictionary<string, CoroutineBehaviour> monobehaviourMap;

        /// <summary>
        /// Repeat calls keep the first wrapper, so a different parentGo passed later is ignored.
        /// parentGo is activated because an inactive GameObject cannot start coroutines.
        /// </summary>
        public static void Init(GameObject parentGo)
        {
            if(monobehaviourMap == null)
            {
                monobehaviourMap = new Dictionary<string, CoroutineBehaviour>();
            }
            if(coroutineWrapperParent == null)
            {
                coroutineWrapperParent = new GameObject("CoroutineWrapper");
                coroutineWrapperParent.transform.parent = parentGo.transform;
                parentGo.SetActive(true);
            }
        }

        public static void Cleanup()
        {
            if(monobehaviourMap == null)
            {
                return;
            }
            foreach(string key in monobehaviourMap.Keys)
            {
                MonoBehaviour currentMonoBehaviour = monobehaviourMap[key];
                if(currentMonoBehaviour != null)
                {
                    currentMonoBehaviour.StopAllCoroutines();
                }
            }
            monobehaviourMap.Clear();
            // Destroy takes effect at the end of the frame, but the fields are cleared now so the
            // next Init builds a fresh wrapper and map.
            Object.Destroy(coroutineWrapperParent.gameObject);
            coroutineWrapperParent = null;
            monobehaviourMap = null;
        }

        public static Coroutine StartCoroutine(string coroutineManager, IEnumerator coroutine)
        {
            MonoBehaviour existingMonoBehaviour = GetMonoBehaviour(coroutineManager);
            // An unknown name gets a new host, so once Init has run, any string can start a
            // coroutine.
            if(existingMonoBehaviour == null) // This is a new coroutine manager
            {
                existingMonoBehaviour = CreateNewMonoBehaviour(coroutineManager);
            }
            return existingMonoBehaviour.StartCoroutine(coroutine);
        }

        public static void StopCoroutine(string coroutineManager, Coroutine coroutine)
        {
            MonoBehaviour existingMonoBehaviour = GetMonoBehaviour(coroutineManager);
            if(existingMonoBehaviour == null)
            {
                Debug.Log("Requested behaviour name : " + coroutineManager + " is already removed or does not exist!");
                return;
            }
            existingMonoBehaviour.StopCoroutine(coroutine);
        }

        public static void StopAllCoroutines(string coroutineManager)
        {
            MonoBehaviour existingMonoBehaviour = GetMonoBehaviour(coroutineManager);
            if(existingMonoBehaviour == null)
            {
                return;
            }
            existingMonoBehaviour.StopAllCoroutines();
        }

        public static void RemoveManager(string coroutineManager)
        {
            MonoBehaviour existingMonoBehaviour = GetMonoBehaviour(coroutineManager);
            if(existingMonoBehaviour == null)
            {
                return;
            }
            existingMonoBehaviour.StopAllCoroutines();
            Object.Destroy(existingMonoBehaviour);
            // Removing the name means a later StartCoroutine with it creates a fresh host.
            monobehaviourMap.Remove(coroutineManager);
        }

        private static MonoBehaviour GetMonoBehaviour(string coroutineManager)
        {
            CoroutineBehaviour toReturn;
            // A null map, before Init or after Cleanup, reads as not found.
            if(monobehaviourMap != null && monobehaviourMap.TryGetValue(coroutineManager, out toReturn))
            {
                return toReturn;
            }
            else
            {
                return null;
            }
        }

        private static MonoBehaviour CreateNewMonoBehaviour(string coroutineManager)
        {
            CoroutineBehaviour currentMb = coroutineWrapperParent.AddComponent<CoroutineBehaviour>();
            monobehaviourMap.Add(coroutineManager, currentMb);
            return currentMb;   
        }
    }
}
