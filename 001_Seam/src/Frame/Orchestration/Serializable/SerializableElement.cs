using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Frame.Orchestration.Serializable
{
    /// <summary>
    /// Abstract Serializable Element to be used as task or task condition.
    /// Name and parameters are the only properties serialized.
    /// This variable is used by JsonUtility.FromJsonOverwrite(x.Value, this) and the parameter must match for overwrite
    /// to work.
    /// </summary>
    public abstract class BaseSerializableSequenceElement : ISerializationCallbackReceiver
    {
        public string Id;
        public string Group;

        public abstract string GetDescription();
        public abstract List<Type> GetParameterTypes();
        public abstract List<string> GetParameterNames();
        public abstract bool HasParameters();
        public abstract bool IsObsolete();
        public abstract string GetObsoleteReason();

        public List<object> Parameters;

        // WARNING: JSON's List<Object> only accepts generic Object's not user-created Class's that extend from object
        // Converting a List of object to Json-Serialized list of strings. The strings can be deserialized by the type
        // given from the base objects found in the Sequence Editor.
        [HideInInspector] [SerializeField]
        public List<string> SerializedParameters = new List<string>();

        public virtual void OnAfterDeserialize()
        {
            DeserializeParameters();
        }

        public virtual void OnBeforeSerialize()
        {
            SerializeParameters();
        }

        /// <summary>
        /// Parameters are saved as strings by declared type: primitives through ToString, enums as
        /// their integer value, curves wrapped, and other classes as JSON.
        /// </summary>
        protected void SerializeParameters()
        {
            // if there is an Id without parameters, it will only hold the name and group of the Task/Condition
            if (string.IsNullOrEmpty(Id) || !HasParameters() || Parameters == null)
            {
                SerializedParameters = new List<string>();
                return;
            }

            SerializedParameters.Clear();

            var paramTypes = GetParameterTypes();
            for (var i = 0; i < paramTypes.Count; i++)
            {
                if (Parameters.Count <= i)
                {
                    break;
                }

                // A null is stored as an empty string so later parameters keep their positions;
                // it is reloaded with a default.
                if (Parameters[i] == null)
                {
                    SerializedParameters.Add(string.Empty);
                    continue;
                }

                var parameterType = paramTypes[i];

                // default types
                if (parameterType == typeof(string) || 
                    parameterType == typeof(float) ||
                    parameterType == typeof(int) ||
                    parameterType == typeof(bool))
                {
                    SerializedParameters.Add(Convert.ToString(Parameters[i], CultureInfo.InvariantCulture));
                }
                else if (parameterType.IsSubclassOf(typeof(Enum)))
                {
                    // parameterType == typeof(Enum) always result false.
                    SerializedParameters.Add(((int) Parameters[i]).ToString());
                }
                else if (parameterType == typeof(AnimationCurve))
                {
                    // JsonUtility cannot serialize an AnimationCurve as a top-level object, so it
                    // goes through a serializable wrapper.
                    var wrapped = new AnimationCurveSerializableWrapper(Parameters[i] as AnimationCurve);
                    SerializedParameters.Add(JsonUtility.ToJson(wrapped));
                }
                else
                {
                    // serializable class
                    SerializedParameters.Add(JsonUtility.ToJson(Parameters[i]));
                }
            }
        }

        /// <summary>
        /// Always rebuilds Parameters with exactly one entry per declared type; missing strings get
        /// defaults.
        /// </summary>
        protected void DeserializeParameters()
        {
            if (string.IsNullOrEmpty(Id) || !HasParameters())
            {
                return;
            }

            var paramTypes = GetParameterTypes();
            Parameters = new List<object>();

            for (var i = 0; i < paramTypes.Count; i++)
            {
                if (i >= SerializedParameters.Count || string.IsNullOrEmpty(SerializedParameters[i]))
                {
                    AddDefaultParameterValue(paramTypes[i]);
                }
                else
                {
                    AddDeserializedParameter(paramTypes, i);
                }
            }
        }
        
        private void AddDeserializedParameter(List<Type> paramTypes, int index)
        {
            var paramType = paramTypes[index];

            try
            {
                if (paramType == typeof(string))
                {
                    Parameters.Add(SerializedParameters[index]);
                }
                else if (paramType == typeof(float))
                {
                    Parameters.Add(float.Parse(SerializedParameters[index], NumberStyles.Float, CultureInfo.InvariantCulture));
                }
                else if (paramType == typeof(int))
                {
                    Parameters.Add(int.Parse(SerializedParameters[index]));
                }
                else if (paramType == typeof(bool))
                {
                    Parameters.Add(bool.Parse(SerializedParameters[index]));
                }
                else if (paramType.IsSubclassOf(typeof(Enum)))
                {
                    // enum
                    int i = int.Parse(SerializedParameters[index]);
                    // The stored integer is the enum value and is mapped back to its member.
                    Parameters.Add(Enum.ToObject(paramType, i));
                }
                else if (paramType == typeof(AnimationCurve))
                {
                    var curveWrapper = JsonUtility.FromJson(SerializedParameters[index], typeof(AnimationCurveSerializableWrapper)) as AnimationCurveSerializableWrapper;
                    Parameters.Add(curveWrapper.AnimationCurve);
                }
                else
                {
                    // serializable object
                    Parameters.Add(JsonUtility.FromJson(SerializedParameters[index], paramType));
                }
            }
            catch (FormatException)
            {
                AddDefaultParameterValue(paramType);
            }
        }

        /// <summary>
        /// Adds default value type given Given the type.
        /// </summary>
        /// <param name="type"></param>
        private void AddDefaultParameterValue(Type type)
        {
            // Numeric and Enum types default to a zero of their own type.
            if (type == typeof(int))
            {
                Parameters.Add(0);
            }
            else if (type == typeof(float))
            {
                Parameters.Add(0f);
            }
            else if (type.IsSubclassOf(typeof(Enum)))
            {
                Parameters.Add(Enum.ToObject(type, 0));
            }
            else if (type == typeof(string))
            {
                Parameters.Add("");
            }
            else if (type == typeof(bool))
            {
                Parameters.Add(false);
            }
            else
            {
                Parameters.Add(null);
            }
        }

        public bool HasParameterAtIndex(int paramIndex, Type paramType)
        {
            // Requires the exact runtime type; a subclass or a boxed int where float is expected
            // does not count.
            return Parameters.Count > paramIndex && Parameters[paramIndex] != null && Parameters[paramIndex].GetType() == paramType;
        }
    }

    [Serializable]
    public class AnimationCurveSerializableWrapper
    {
        public AnimationCurve AnimationCurve;

        public AnimationCurveSerializableWrapper(AnimationCurve fadeCurve)
        {
            AnimationCurve = fadeCurve;
        }
    }
}
