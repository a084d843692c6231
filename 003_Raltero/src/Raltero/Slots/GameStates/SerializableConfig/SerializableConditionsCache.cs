/*
 * Lazily builds a process-wide map from SPKCondition ids to condition types by scanning every
 * loaded assembly the first time Instance is used. Static helpers then answer questions about
 * those ids by reading attributes on the mapped type: the description, the composed flag, the
 * SPKParameter list sorted by Index, and the Obsolete message. Several helpers return null, an
 * empty string or false for a null or unknown id. GetConditionType, GetObsoleteReason and
 * HasParams expect an id that is already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    public class SerializableConditionsCache
    {
        private readonly Dictionary<string, Type> conditionTypes = new Dictionary<string, Type>();
        private static SerializableConditionsCache instance;

        public static SerializableConditionsCache Instance 
        {
            get
            {
                // The assembly scan runs only once, on the first access.
                if (instance == null)
                {
                    instance = new SerializableConditionsCache ();
                    instance.ObtainAllConditionsFromCodebase ();
                }

                return instance;
            }
        }

        public Dictionary<string, Type> ConditionTypes
        {
            get { return conditionTypes; }
        }

        private void ObtainAllConditionsFromCodebase()
        {
            // Attribute.IsDefined filters the types before the attribute is read, so the cast
            // below yields a non-null attribute.
            var assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(s => s.GetTypes()).Where(x => Attribute.IsDefined(x, typeof(SPKCondition)));

            foreach (Type type in assemblies)
            {
                var attribute = type.GetCustomAttributes(typeof(SPKCondition), true).FirstOrDefault() as SPKCondition;

                // Two types with the same Id throw, which keeps ids unique across all loaded
                // assemblies.
                if (conditionTypes.ContainsKey(attribute.Id))
                {
                    throw new Exception(string.Format("The condition {0} already exists.", attribute.Id));
                }

                conditionTypes.Add(attribute.Id, type);
            }
        }

        public static bool ContainsKey(string conditionId)
        {
            return Instance.conditionTypes.ContainsKey(conditionId);
        }

        public static Type GetConditionType(string conditionId)
        {
            return SerializableConditionsCache.Instance.ConditionTypes[conditionId];
        }

        public static bool HasParams(string conditionId)
        {
            // Reads Count on the lookup result, which is null for a null or unknown id, so only
            // known ids work here.
            return GetSpkConditionParameters(conditionId).Count > 0;
        }

        public static List<SPKParameter> GetSpkConditionParameters(string conditionId)
        {
            if (conditionId == null)
            {
                return null;
            }

            if (!SerializableConditionsCache.Instance.ConditionTypes.ContainsKey(conditionId))
            {
                return null;
            }

            // Parameters are sorted by Index, so their order in source does not matter; for
            // example, attributes with Index 1 then 0 come back as 0, 1.
            var spkParameters = Instance.ConditionTypes[conditionId]
                .GetCustomAttributes(typeof(SPKParameter), true)
                .Select(x => x as SPKParameter)
                .OrderBy(x => x.Index).ToList();

            if (spkParameters.Count > 0)
            {
                return spkParameters;
            }

            return new List<SPKParameter>();
        }

        public static List<Type> GetConditionParamTypes(string conditionId)
        {
            var taskParameters = SerializableConditionsCache.GetSpkConditionParameters(conditionId);

            if (taskParameters == null)
            {
                return null;
            }

            // Zero parameters yields null rather than an empty list, the same result as an unknown
            // id.
            if (taskParameters.Count == 0)
            {
                return null;
            }

            return taskParameters.Select(x => x.Type).ToList();
        }

        public static string GetConditionDescription(string conditionId)
        {
            if (string.IsNullOrEmpty(conditionId) || !ContainsKey(conditionId))
            {
                return "";
            }
            return (Instance.conditionTypes[conditionId].GetCustomAttributes(typeof(SPKCondition), true).FirstOrDefault() as SPKCondition).Description;
        }

        public static bool IsComposed(string conditionId)
        {
            if (string.IsNullOrEmpty(conditionId) || !ContainsKey(conditionId))
            {
                return false;
            }
            return (Instance.conditionTypes[conditionId].GetCustomAttributes(typeof(SPKCondition), true).FirstOrDefault() as SPKCondition).IsComposed;
        }

        public static bool IsComposedAnd(string conditionId)
        {
            // Composed conditions are told apart only by their exact id, And, Or or Not; any other
            // composed id matches none of these three.
            return IsComposed(conditionId) && conditionId.Equals("And");
        }

        public static bool IsComposedOr(string conditionId)
        {
            return IsComposed(conditionId) && conditionId.Equals("Or");
        }

        public static bool IsComposedNot(string conditionId)
        {
            return IsComposed(conditionId) && conditionId.Equals("Not");
        }

        public static bool IsObsolete(string id)
        {
            if(id == null)
            {
                return false;
            }

            if(!Instance.conditionTypes.ContainsKey(id))
            {
                return false;
            }
            
            // Obsolete status comes from the standard ObsoleteAttribute, including one inherited
            // from a base type.
            return Instance.conditionTypes[id].GetCustomAttributes(typeof(System.ObsoleteAttribute), true).FirstOrDefault() is System.ObsoleteAttribute;
        }

        public static string GetObsoleteReason(string id)
        {
            // Assumes IsObsolete returned true for this id; the attribute's Message may itself be
            // null.
            return (Instance.conditionTypes[id].GetCustomAttributes (typeof(System.ObsoleteAttribute), true).FirstOrDefault () as System.ObsoleteAttribute).Message;
        }
    }
}
