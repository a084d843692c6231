/*
 * Lets plain C# code run Unity coroutines by hosting them on hidden MonoBehaviour components, one
 * per caller-chosen manager name, all added to a single CoroutineWrapper GameObject. Instance
 * builds the service and parents that GameObject under the given object, so destroying the parent
 * also destroys every hosting component. StartCoroutine creates a component the first time a name
 * is used. The stop and remove methods only look a name up, and log a warning when it is unknown.
 * Cleanup stops everything, destroys the wrapper and drops the map, after which every lookup
 * returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class CoroutineService : ICoroutineService 
    {
        private class CoroutineBehaviour : MonoBehaviour { }
        
        private Dictionary<string, CoroutineBehaviour> monobehaviourMap;
        private GameObject coroutineWrapperParent;

        /// <summary>
        /// Private, so Instance is the only way to build one; the wrapper GameObject exists before
        /// any parent is set.
        /// </summary>
        private CoroutineService()
        {
            monobehaviourMap = new Dictionary<string, CoroutineBehaviour>();
            coroutineWrapperParent = new GameObject("CoroutineWrapper");
        }

        public static CoroutineService Instance(GameObject parentGameObject)
        {
            var coroutineService = new CoroutineService();
            coroutineService.coroutineWrapperParent.transform.parent = parentGameObject.transform;
            return coroutineService;
        }

        public void Cleanup()
        {
            if(monobehaviourMap == null)
            {
                return ;
            }
            // Unity's overloaded equality reports a destroyed component as null, so entries whose
            // component is already gone are skipped here.
            foreach(string key in monobehaviourMap.Keys)
            {
                MonoBehaviour behaviour = monobehaviourMap[key];
                if(behaviour != null) 
                {
                    behaviour.StopAllCoroutines();
                }
            }

            monobehaviourMap.Clear();

            GameObject.Destroy(coroutineWrapperParent.gameObject);
            coroutineWrapperParent = null;
            monobehaviourMap = null;
        }

        public Coroutine StartCoroutine(string coroutineManager, IEnumerator coroutine)
        {
            MonoBehaviour monoBehaviour = GetMonoBehaviour(coroutineManager);
            if (monoBehaviour == null)
            {
                monoBehaviour = CreateNewMonoBehaviour(coroutineManager);
            }

            return monoBehaviour.StartCoroutine(coroutine);
        }

        public void StopCoroutine(string coroutineManager, Coroutine coroutine)
        {
            MonoBehaviour monoBehaviour = GetMonoBehaviour(coroutineManager);
            if (monoBehaviour == null)
            {
                Debug.LogWarning("Requested behaviour name : " + coroutineManager + " is already removed or does not exist!");
                return;
            }

            monoBehaviour.StopCoroutine(coroutine);
        }

        public void StopAllCoroutines(string coroutineManager)
        {
            MonoBehaviour monoBehaviour = GetMonoBehaviour(coroutineManager);
            if (monoBehaviour == null)
            {
                Debug.LogWarning("Requested behaviour name : " + coroutineManager + " is already removed or does not exist!");
                return;
            }

            monoBehaviour.StopAllCoroutines();
        }

        public void RemoveManager(string coroutineManager)
        {
            MonoBehaviour monoBehaviour = GetMonoBehaviour(coroutineManager);
            if (monoBehaviour == null)
            {
                Debug.LogWarning("Requested behaviour name : " + coroutineManager + " is already removed or does not exist!");
                return;
            }

            monoBehaviour.StopAllCoroutines();
            // Only this name's hosting component is destroyed, not the shared wrapper. Removing
            // the key lets a later StartCoroutine with the same name create a fresh component.
            GameObject.Destroy(monoBehaviour);
            monobehaviourMap.Remove(coroutineManager);
        }

        private MonoBehaviour GetMonoBehaviour(string coroutineManager)
        {
            CoroutineBehaviour coroutineBehaviour;
            // The null check covers calls made after Cleanup has set the map to null.
            if(monobehaviourMap != null && monobehaviourMap.TryGetValue(coroutineManager, out coroutineBehaviour))
            {
                return coroutineBehaviour;
            }
            return null;
        }

        private MonoBehaviour CreateNewMonoBehaviour(string coroutineManager)
        {
            CoroutineBehaviour coroutineBehaviour = this.coroutineWrapperParent.AddComponent<CoroutineBehaviour>();
            // Dictionary.Add throws on a duplicate key. StartCoroutine only calls this after the
            // lookup failed, so the name is new.
            monobehaviourMap.Add(coroutineManager, coroutineBehaviour);
            return coroutineBehaviour;
        }
    }
}
