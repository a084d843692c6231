/*
 * Gives code that is not a MonoBehaviour a place to run Unity coroutines. InitSeam creates one
 * persistent GameObject named Seam that carries this component, and stores the component in a
 * static field. RunCoroutine starts routines on that component. Init or InitSeam has to run first;
 * before that, RunCoroutine only logs and returns null.
 */
using UnityEngine;

namespace Seam.SDK {
    public class SeamMonobehavior : MonoBehaviour {
        private static SeamMonobehavior _instance;
        public static SeamMonobehavior Instance{
            get { return _instance; }
        }

        /// <summary>
        /// Assigns an instance attached as a component through InitSeam, so it is
        /// backed by a GameObject.
        /// </summary>
        public static void Init() {
            InitSeam();
            Debug.Log(">>>>>Seam initialized successfully");
        }

        public static void InitSeam() {
            if (_instance == null) {
                var monobehaviorObject = new GameObject {name = "Seam"};

                monobehaviorObject.AddComponent<SeamMonobehavior>();
                _instance = monobehaviorObject.GetComponent<SeamMonobehavior>();
                // Keeps the host object alive across scene loads, so coroutines running on it are
                // not stopped by a scene change.
                DontDestroyOnLoad(monobehaviorObject);
            }
        }

        public static Coroutine RunCoroutine(System.Collections.IEnumerator routine) {
            if (_instance == null) {
                Debug.Log(">>>>>Seam instance doesn't exist");
                return null;
            }
            return _instance.StartCoroutine(routine);
        }
    }
}
