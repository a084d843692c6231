/*
 * Gives sequence elements an Id and a list of typed parameter values, and keeps a string copy of
 * those values that Unity can save. Unity's serialization callbacks drive the round trip. Before
 * saving, each value is turned into a string according to its declared type from
 * GetParameterTypes. After loading, the strings are parsed back into Parameters in the same order.
 * Subclasses supply the type list, the names, the description and the obsolete state, and
 * HasParameters decides whether either direction runs at all. Position in the lists is the only
 * link between a value, its type and its stored string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Raltero.Slots.Logging;
using UnityEngine;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    /// <summary>
    /// Unity calls OnBeforeSerialize and OnAfterDeserialize through ISerializationCallbackReceiver
    /// around its own saving of SerializedParameters.
    /// </summary>
    public abstract class BaseSerializableSequenceElement : ISerializationCallbackReceiver
    {
        /// <summary>
        /// Holds one string per declared parameter type, in the same order. This is the list Unity
        /// saves, and it is hidden from the inspector.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        public List<string> SerializedParameters = new List<string>();

        /// <summary>
        /// Holds the live values, rebuilt from SerializedParameters after each load. Index i
        /// belongs to GetParameterTypes()[i].
        /// </summary>
        public List<object> Parameters;

        /// <summary>
        /// Both conversions are skipped while Id is null or empty.
        /// </summary>
        public string Id;

        public abstract string       GetDescription();

        public abstract List<Type>   GetParameterTypes();

        public abstract List<string> GetParameterNames();

        public abstract bool HasParameters();

        public abstract bool IsObsolete();
        public abstract string GetObsoleteReason();
        
        /// <summary>
        /// Replaces Parameters with a fresh list parsed from SerializedParameters.
        /// </summary>
        public virtual void OnAfterDeserialize()
        {
            DeserializeParameters();
        }

        public virtual void OnBeforeSerialize()
        {
            SerializeParameters();
        }

        /// <summary>
        /// Writes nothing and clears the stored list when there is no id or there are no
        /// parameters. It stops at the first missing value; a null value is stored as an empty
        /// string, so the values after it keep their positions.
        /// </summary>
        protected void SerializeParameters()
        {
            // Parameters must be non-null as well. When it is null, the else branch replaces the
            // stored strings with an empty list.
            if (!String.IsNullOrEmpty(Id) && HasParameters() && Parameters != null)
            {
                SerializedParameters.Clear();
            
                List<Type> paramTypes = GetParameterTypes();

                // Loops over the declared types, not the values, so values beyond the type count
                // are never written.
                for (int i=0; i<paramTypes.Count; ++i)
                {
                    if (Parameters.Count <= i)
                    {
                        return;
                    }

                    if (Parameters[i] == null)
                    {
                        SerializedParameters.Add(String.Empty);
                        continue;
                    }

                    Type type = paramTypes[i];
                    // Invariant culture writes a float such as 1.5 as "1.5" on any machine locale,
                    // which matches the invariant parse on load.
                    if (type == typeof(string) || type == typeof(float) || type == typeof(int) || type == typeof(bool))
                    {
                        SerializedParameters.Add(Convert.ToString(Parameters[i], CultureInfo.InvariantCulture));
                    }
                    else if (type.IsSubclassOf(typeof(Enum)))
                    {
                        // Enums are stored by their underlying integer value, and loading maps
                        // that value back to its member.
                        SerializedParameters.Add(((int)Parameters[i]).ToString());
                    }
                    else if (type == typeof(AnimationCurve))
                    {
                        // The curve is wrapped before JsonUtility.ToJson, and loading unwraps it
                        // from the same wrapper type.
                        AnimationCurveSerializableWrapper curve = new AnimationCurveSerializableWrapper(Parameters[i] as AnimationCurve);
                        SerializedParameters.Add(JsonUtility.ToJson(curve));
                    }
                    else
                    {
                        // Any other type goes straight through JsonUtility, so its data must be in
                        // fields JsonUtility can serialize.
                        SerializedParameters.Add(JsonUtility.ToJson(Parameters[i]));
                    }
                }
            }
            else
            {
                // A new list is assigned rather than the old one cleared, so any other holder of
                // the old list keeps its contents.
                SerializedParameters = new List<string>();
            }
        }

        protected void DeserializeParameters()
        {
            // Parameters is rebuilt only when Id is set and HasParameters is true. Otherwise it
            // keeps whatever it held, which may be null.
            if (!String.IsNullOrEmpty(Id) && HasParameters())
            {
                List<Type> paramTypes = GetParameterTypes();

                // Starts from an empty list and appends one value per declared type, so on success
                // Parameters.Count equals paramTypes.Count.
                Parameters = new List<object>();
                for (int i=0; i<paramTypes.Count; ++i)
                {
                    if (i >= SerializedParameters.Count || String.IsNullOrEmpty(SerializedParameters[i]))
                    {
                        // When fewer strings were stored than the types now declare, the remaining
                        // parameters get default values, as does a value stored empty.
                        AddDefaultParameterValue(paramTypes[i]);
                        continue;
                    }

                    AddDeserializedParameter(paramTypes, i);
                }
            }
        }

        /// <summary>
        /// Parses SerializedParameters[i] according to its declared type and appends the result. A
        /// FormatException appends the type's fallback instead, so positions stay aligned. Only
        /// FormatException is caught; other exceptions, such as OverflowException for an int string
        /// out of range, pass to the caller without a value being added.
        /// </summary>
        private void AddDeserializedParameter(List<Type> paramTypes, int i)
        {
            Type type = paramTypes[i];
            try
            {
                if (type == typeof(string))
                {
                    Parameters.Add( SerializedParameters[i] );
                }
                else if (type == typeof(float))
                {
                    // NumberStyles.Float with invariant culture accepts forms such as "-1.5" and
                    // "2E-3".
                    Parameters.Add( Single.Parse(SerializedParameters[i], NumberStyles.Float, CultureInfo.InvariantCulture) );
                }
                else if (type == typeof(int))
                {
                    Parameters.Add( Int32.Parse(SerializedParameters[i]) );
                }
                else if (type == typeof(bool))
                {
                    // Boolean.Parse accepts "True" or "False" in any letter case, which matches
                    // what Convert.ToString wrote.
                    Parameters.Add( Boolean.Parse(SerializedParameters[i]) );
                }
                else if (type.IsSubclassOf(typeof(Enum)))
                {
                    int currentValue = Int32.Parse(SerializedParameters[i]);                    
                    // Enum.ToObject turns the stored integer back into a value of the enum type;
                    // for example, 2 becomes the member whose value is 2. It does not check that
                    // such a member exists.
                    Parameters.Add(Enum.ToObject(type, currentValue));
                }
                else if (type == typeof(AnimationCurve))
                {
                    AnimationCurveSerializableWrapper wrapper = JsonUtility.FromJson(SerializedParameters[i], typeof(AnimationCurveSerializableWrapper)) as AnimationCurveSerializableWrapper;
                    Parameters.Add( wrapper.AnimationCurve );
                }
                else
                {
                    Parameters.Add( JsonUtility.FromJson(SerializedParameters[i], type) );
                }
            }
            catch (FormatException)
            {
                AddDefaultParameterValue(type);
            }
        }

        /// <summary>
        /// Appends the fallback value for a type: 0 for int, 0f for float, an empty string, false
        /// for bool, and null for any type not matched above.
        /// </summary>
        private void AddDefaultParameterValue(Type type)
        {
            if (type == typeof(int))
            {
                Parameters.Add(0);
            }
            else if (type == typeof(float))
            {
                Parameters.Add(0f);
            }    
            else if (type == typeof(Enum))
            {
                Parameters.Add(0);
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
                Parameters.Add( null );
            }
        }

        /// <summary>
        /// True only when the value at paramIndex exists, is non-null and has exactly paramType. A
        /// derived type or a different numeric type does not match.
        /// </summary>
        public bool HasParameterAtIndex( int paramIndex, Type paramType )
        {
            return Parameters.Count > paramIndex && Parameters[paramIndex] != null && Parameters[paramIndex].GetType() == paramType;
        }
    }


}
