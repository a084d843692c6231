/*
 * Provides a lazily created single instance of T, held in a nested class whose static field is
 * built the first time Instance or nsInstance is read.
 */
using UnityEngine;

namespace com.norvedor.videobingo {
    public class VBSingleton<T> where T : class, new() {
        /// <summary>
        /// Throws when an instance already exists.
        /// </summary>
        public VBSingleton() {
            if (Instance != null) {
                throw new UnityException("new() on Singleton");
            }
        }
        public static T Instance {
            get {
                return SingletonCreator.instance;
            }
        }
        public T nsInstance {
            get {
                return SingletonCreator.instance;
            }
        }
        private class SingletonCreator {
            internal static readonly T instance = new T();
            static SingletonCreator() { }
        }
    }
}
