/*
 * ScriptableObject holding one serialized value of T, read through Value; Configure overwrites
 * that value and returns the same instance, so calls can be chained.
 */
using UnityEngine;

namespace Frame.Configurable
{
    public class ConfigurableObject<T> : ScriptableObject
    {
        protected const string MenuNamePath = "Configurable/";
        
        [SerializeField]
        private T _value;

        public T Value => _value;

        public ConfigurableObject<T> Configure(T value)
        {
            _value = value;

            return this;
        }
    }
}
