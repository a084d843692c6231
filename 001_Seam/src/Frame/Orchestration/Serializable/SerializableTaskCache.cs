/*
 * A process-wide registry mapping group name to task name to type, built by scanning every loaded
 * assembly for types carrying the Task attribute. The static helpers look types up by name and
 * group and read their attributes: Parameter, Task description and Obsolete. The scan runs only on
 * the first access to Instance and is never repeated, so types from assemblies loaded afterwards
 * are absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Frame.Orchestration.Serializable
{
    public class SerializableTaskCache
    {
        private static SerializableTaskCache _instance;

        public static SerializableTaskCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    // _instance is assigned before the scan runs. If the scan throws on a
                    // duplicate name, later calls return the partially filled map instead of
                    // scanning again.
                    _instance = new SerializableTaskCache();
                    _instance.ObtainAllTasksFromCodebase();
                }

                return _instance;
            }
        }

        private Dictionary<string, Dictionary<string, Type>> _taskTypesByGroup =
            new Dictionary<string, Dictionary<string, Type>>();

        public Dictionary<string, Dictionary<string, Type>> TaskTypesByGroup
        {
            get { return _taskTypesByGroup; }
        }

        private void ObtainAllTasksFromCodebase()
        {
            foreach (var type in AppDomain.CurrentDomain.GetAssemblies().SelectMany(s => s.GetTypes()).Where(x =>
                System.Attribute.IsDefined(x, typeof(Task))))
            {
                var task = type.GetCustomAttributes(typeof(Task), true).FirstOrDefault() as Task;
                if (!_taskTypesByGroup.ContainsKey(task.Group))
                {
                    _taskTypesByGroup.Add(task.Group, new Dictionary<string, Type>());
                }

                // Names only need to be unique within a group; the same name in two different
                // groups is accepted.
                if (_taskTypesByGroup[task.Group].ContainsKey(task.Name))
                {
                    throw new Exception($"Frame: The task {task.Name} already exists for group {task.Group}.");
                }

                _taskTypesByGroup[task.Group].Add(task.Name, type);
            }
        }

        public static bool ContainsTask(string name, string group)
        {
            // A null or empty name or group returns false, so GetTaskType throws for such input.
            if (string.IsNullOrEmpty(name)) return false;
            if (string.IsNullOrEmpty(group)) return false;
            return Instance.TaskTypesByGroup.ContainsKey(group) && Instance.TaskTypesByGroup[group].ContainsKey(name);
        }

        public static Type GetTaskType(string name, string group)
        {
            if (!ContainsTask(name, group))
            {
                throw new Exception($"Frame: There is no task {name} for group {group}.");
            }

            return Instance.TaskTypesByGroup[group][name];
        }

        public static bool IsTaskADelegate(string name, string group)
        {
            // Every delegate type derives from MulticastDelegate, so this separates delegate tasks
            // from class tasks.
            return GetTaskType(name, group).IsSubclassOf(typeof(MulticastDelegate));
        }

        public static bool IsAsyncDelegate(string name, string group)
        {
            // For a delegate type, Invoke carries the delegate's signature. A delegate taking one
            // argument counts as async and a parameterless one as sync; a type with no Invoke
            // method gives false.
            MethodInfo invokeMethodInfo = GetTaskType(name, group).GetMethod("Invoke");
            if (invokeMethodInfo == null)
            {
                return false;
            }

            return invokeMethodInfo.GetParameters().Length != 0;
        }

        public static List<Parameter> GetTaskParameters(string name, string group)
        {
            if (name == null)
            {
                return null;
            }

            if (!ContainsTask(name, group))
            {
                return null;
            }

            // Sorting by Index makes the argument order follow each attribute's Index value, not
            // the order the attributes are declared in.
            var parameters = GetTaskType(name, group).GetCustomAttributes(typeof(Parameter), true)
                .Select(x => x as Parameter).OrderBy(x => x.Index).ToList();

            if (parameters.Count > 0)
            {
                return parameters;
            }

            return new List<Parameter>();
        }

        public static bool HasParam(string name, string group)
        {
            return GetTaskParameters(name, group).Count > 0;
        }

        public static List<Type> GetParameterTypes(string name, string group)
        {
            var parameters = GetTaskParameters(name, group);
            if (parameters == null)
            {
                return null;
            }

            // Zero parameters gives null, just as an unknown task does, so callers cannot tell the
            // two cases apart here.
            if (parameters.Count == 0)
            {
                return null;
            }

            return parameters.Select(x => x.Type).ToList();
        }

        public static string GetTaskDescription(string name, string group)
        {
            if (!ContainsTask(name, group))
            {
                return String.Empty;
            }

            // Reads the Task attribute again to return its Description, or an empty string if the
            // attribute is not found.
            return GetTaskType(name, group).GetCustomAttributes(typeof(Task), true).FirstOrDefault() is Task t
                ? t.Description
                : String.Empty;
        }

        public static bool IsObsolete(string name, string group)
        {
            if (!ContainsTask(name, group))
            {
                return false;
            }

            // Checks for ObsoleteAttribute, including one inherited from a base type.
            return GetTaskType(name, group).GetCustomAttributes(typeof(ObsoleteAttribute), true)
                       .FirstOrDefault() is ObsoleteAttribute;
        }

        public static string GetObsoleteReason(string name, string group)
        {
            if (!ContainsTask(name, group))
            {
                return String.Empty;
            }

            var obsoleteAttribute =
                GetTaskType(name, group).GetCustomAttributes(typeof(ObsoleteAttribute), true)
                    .FirstOrDefault() as ObsoleteAttribute;
            // Message is null for an ObsoleteAttribute built without a message, so the result can
            // be null.
            return obsoleteAttribute != null
                ? obsoleteAttribute.Message
                : String.Empty;
        }
    }
}
