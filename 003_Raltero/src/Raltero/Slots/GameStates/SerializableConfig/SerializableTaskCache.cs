/*
 * Lazily builds a process-wide map from SPKTask names to task types by scanning every loaded
 * assembly the first time Instance is used, then answers questions about those names through
 * static helpers. A registered type can be a task class or a delegate type, and IsTaskADelegate
 * and IsAsyncDelegate tell them apart by reflection. GetSPKTaskParameters, GetParameterTypes,
 * GetTaskDescription and IsObsolete handle null or unknown names; the helpers that index the map
 * directly expect a registered name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    public class SerializableTaskCache
    {
        private readonly Dictionary<string, Type> taskTypes = new Dictionary<string, Type>();

        private static SerializableTaskCache instance;

        public static SerializableTaskCache Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SerializableTaskCache();
                    instance.ObtainAllTasksFromCodebase();
                }

                return instance;
            }
        }

        private void ObtainAllTasksFromCodebase()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(s => s.GetTypes()).Where(x => Attribute.IsDefined(x, typeof(SPKTask)));

            foreach (Type type in assemblies)
            {
                SPKTask attribute = type.GetCustomAttributes(typeof(SPKTask), true).FirstOrDefault() as SPKTask;

                // A repeated SPKTask name throws, so names are unique across all loaded
                // assemblies, whether the types are classes or delegates.
                if (taskTypes.ContainsKey(attribute.Name))
                {
                    throw new Exception(string.Format("SPK: The task {0} already exists.", attribute.Name));
                }

                taskTypes.Add(attribute.Name, type);
            }
        }

        public static bool IsTaskADelegate(string taskId)
        {
            // Every C# delegate type derives from MulticastDelegate, so this is true for delegate
            // types and false for ordinary classes.
            return Instance.taskTypes[taskId].IsSubclassOf(typeof(MulticastDelegate));
        }

        public static bool ContainsTask(string taskId)
        {
            return Instance.taskTypes.ContainsKey(taskId);
        }

        public Dictionary<string, Type> TaskTypes
        {
            get { return taskTypes; }
        }

        public static Type GetTaskType(string id)
        {
            return Instance.TaskTypes[id];
        }

        public static bool IsAsyncDelegate(string taskId)
        {
            // Delegate types declare Invoke; a type without a public Invoke method is reported as
            // not async.
            MethodInfo methodInfo = Instance.TaskTypes[taskId].GetMethod("Invoke");
            if (methodInfo == null)
            {
                return false;
            }

            ParameterInfo[] parameters = methodInfo.GetParameters();

            // At least one parameter counts as async; for example, Action gives false and
            // Action<Action> gives true.
            return parameters.Length > 0;
        }

        public static List<SPKParameter> GetSPKTaskParameters(string taskId)
        {
            if (taskId == null)
            {
                return null;
            }

            if (!Instance.TaskTypes.ContainsKey(taskId))
            {
                return null;
            }

            // Sorted by Index, so parameter order follows the attribute values rather than
            // declaration order.
            var spkParameters = Instance.TaskTypes[taskId]
                .GetCustomAttributes(typeof(SPKParameter), true)
                .Select(x => x as SPKParameter)
                .OrderBy(x => x.Index).ToList();

            if (spkParameters.Count > 0)
            {
                return spkParameters;
            }

            return new List<SPKParameter>();
        }

        public static bool HasParam(string id)
        {
            // Assumes a known id, since the lookup returns null for a null or unknown id.
            return SerializableTaskCache.GetSPKTaskParameters(id).Count > 0;
        }

        public static List<Type> GetParameterTypes(string taskId)
        {
            var taskParameters = SerializableTaskCache.GetSPKTaskParameters(taskId);

            if (taskParameters == null)
            {
                return null;
            }

            // No parameters yields null, the same result as an unknown id, rather than an empty
            // list.
            if (taskParameters.Count == 0)
            {
                return null;
            }

            return taskParameters.Select(x => x.Type).ToList();
        }

        public static string GetTaskDescription(string id)
        {
            if (string.IsNullOrEmpty(id) || !ContainsTask(id))
            {
                return "";
            }
            return (Instance.taskTypes[id].GetCustomAttributes(typeof(SPKTask), true).FirstOrDefault() as SPKTask).Description;
        }

        public static bool IsObsolete(string id)
        {
            if(id == null)
            {
                return false;
            }

            if(!Instance.taskTypes.ContainsKey(id))
            {
                return false;
            }
            
            return Instance.taskTypes[id].GetCustomAttributes(typeof(System.ObsoleteAttribute), true).FirstOrDefault() is System.ObsoleteAttribute;
        }

        public static string GetObsoleteReason(string id)
        {
            // Expects an id that IsObsolete has reported as obsolete.
            return (Instance.taskTypes[id].GetCustomAttributes (typeof(System.ObsoleteAttribute), true).FirstOrDefault () as System.ObsoleteAttribute).Message;
        }

    }

}
