/*
 * Lazily built registry of all classes marked with the Condition attribute, indexed by Group and
 * then by Id. The first use of Instance scans every loaded assembly once. The static helpers then
 * answer lookups by reading the Condition, Parameter and Obsolete attributes back from the
 * registered type. Most helpers return false, null or an empty string for unknown pairs;
 * GetConditionType throws instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Frame.Orchestration.Serializable
{
    public class SerializableConditionsCache
    {
        public Dictionary<string, Dictionary<string, Type>> ConditionTypesByGroup { get { return _conditionTypesByGroup; } }

        private static SerializableConditionsCache _instance;
        public static SerializableConditionsCache Instance
        {
            get
            {
                // The scan runs only on first access, so conditions in assemblies loaded later are
                // not seen.
                if (_instance == null)
                {
                    _instance = new SerializableConditionsCache();
                    _instance.ObtainAllConditionsFromCodebase();
                }

                return _instance;
            }
        }
        
        private Dictionary<string, Dictionary<string, Type>> _conditionTypesByGroup =
                new Dictionary<string, Dictionary<string, Type>>();

        private void ObtainAllConditionsFromCodebase()
        {
            IEnumerable<Type> tasks = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(s => s.GetTypes())
                    .Where(x => Attribute.IsDefined(x, typeof(Condition)));

            foreach (Type type in tasks)
            {
                // The attribute's own Group and Id form the key, not the class name.
                var condition = type.GetCustomAttributes(typeof(Condition), true).FirstOrDefault() as Condition;
                if (!_conditionTypesByGroup.ContainsKey(condition.Group))
                {
                    _conditionTypesByGroup.Add(condition.Group, new Dictionary<string, Type>());
                }

                // Each Group/Id pair may belong to only one class; a duplicate stops the whole
                // scan with an exception.
                if (_conditionTypesByGroup[condition.Group].ContainsKey(condition.Id))
                {
                    throw new Exception($"Frame: The condition {condition.Id} already exists for group {condition.Group}.");
                }

                _conditionTypesByGroup[condition.Group].Add(condition.Id, type);
            }
        }

        public static bool ContainsCondition(string id, string group)
        {
            // A null or empty Id or Group is never registered, so these pairs report false without
            // touching the registry.
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(group))
            {
                return false;
            }
            
            return Instance.ConditionTypesByGroup.ContainsKey(group) &&
                   Instance.ConditionTypesByGroup[group].ContainsKey(id);
        }

        /// <summary>
        /// Gets the real Type of the Class Id specified.
        /// </summary>
        public static Type GetConditionType(string id, string group)
        {
            // Callers that cannot guarantee registration should check ContainsCondition first,
            // because this throws for unknown pairs.
            if (!ContainsCondition(id, group))
            {
                throw new Exception($"Frame: There is no condition {id} for group {group}.");
            }

            return Instance.ConditionTypesByGroup[group][id];
        }

        public static List<Parameter> GetConditionParameters(string id, string group)
        {
            if (id == null)
            {
                return null;
            }
            
            if (!ContainsCondition(id, group))
            {
                return null;
            }
            
            // The Parameter attributes are sorted by their Index, so a condition's parameter order
            // comes from Index, not from how the attributes are written.
            List<Parameter> parameters = GetConditionType(id, group)
                                .GetCustomAttributes(typeof(Parameter), true)
                                .Select(x => x as Parameter)
                                .OrderBy(x => x.Index)
                                .ToList();

            if (parameters.Count > 0)
            {
                return parameters;
            }

            return new List<Parameter>();
        }

        /// <summary>
        /// Determines if the Class Id has parameters.
        /// </summary>
        public static bool HasParams(string id, string group)
        {
            // Only valid for registered pairs; for an unknown pair the parameter list is null and
            // reading Count throws.
            return GetConditionParameters(id, group).Count > 0;
        }

        /// <summary>
        /// Gets the parameter types of the Class Id specified.
        /// </summary>
        public static List<Type> GetParameterTypes(string id, string group)
        {
            List<Parameter> parameters = GetConditionParameters(id, group);
            if (parameters == null)
            {
                return null;
            }

            // A registered condition without parameters also yields null here, not an empty list.
            if (parameters.Count == 0)
            {
                return null;
            }

            return parameters.Select(x => x.Type).ToList();
        }

        public static string GetConditionDescription(string id, string group)
        {
            if (!ContainsCondition(id, group))
            {
                return string.Empty;
            }

            // The description is read from the attribute each time; nothing is cached.
            return (GetConditionType(id, group).GetCustomAttributes(typeof(Condition), true)
                                               .FirstOrDefault() as Condition)
                .Description;
        }

        public static bool IsComposed(string id, string group)
        {
            if (!ContainsCondition(id, group))
            {
                return false;
            }

            return (GetConditionType(id, group).GetCustomAttributes(typeof(Condition), true)
                                               .FirstOrDefault() as Condition)
                .IsComposed;
        }

        public static bool IsComposedAnd(string id, string group)
        {
            // Both the composed flag and an exact, case-sensitive Id of "And" are required; a
            // non-composed condition with Id "And" returns false.
            return IsComposed(id, group) && id.Equals("And");
        }

        public static bool IsComposedOr(string id, string group)
        {
            return IsComposed(id, group) && id.Equals("Or");
        }
        
        public static bool IsComposedNot(string id, string group)
        {
            return IsComposed(id, group) && id.Equals("Not");
        }

        public static bool IsObsolete(string id, string group)
        {
            if (!ContainsCondition(id, group))
            {
                return false;
            }

            return GetConditionType(id, group).GetCustomAttributes(typeof(ObsoleteAttribute), true)
                    .FirstOrDefault() as ObsoleteAttribute != null;
        }

        public static string GetObsoleteReason(string id, string group)
        {
            if (!ContainsCondition(id, group))
            {
                return string.Empty;
            }

            // Call this only when IsObsolete is true; for a registered type without the Obsolete
            // attribute the cast result is null and reading Message throws.
            return (GetConditionType(id, group).GetCustomAttributes(typeof(ObsoleteAttribute), true)
                                               .FirstOrDefault() as ObsoleteAttribute).Message;
        }
    }
}
