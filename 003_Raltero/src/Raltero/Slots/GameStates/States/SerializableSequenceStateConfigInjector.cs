/*
 * Builds a runnable IConditionalSequence from a SerializableSequence configuration.
 * InjectSequenceConfigOnSequence first checks IsValid and then creates one ITask per configured
 * task. Nested sequences are built recursively, delegate tasks through TaskFactory, and other
 * tasks through the Zenject instantiator with checked constructor arguments. It then creates one
 * ICondition for each task that has a condition, and finally adds each task to the sequence with
 * its condition and the task it must follow. Conditions and after-task indexes are matched by
 * position in serializableSequence.tasks, read in the order taskInstances enumerates its keys.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameStates.States
{
    public class SerializableSequenceStateConfigInjector
    {
        /// <summary>
        /// Holds the target sequence; its Id is set from the configuration in the constructor.
        /// </summary>
        private IConditionalSequence sequence;
        private IInstantiator instantiator;
        private TaskFactory taskFactory;
        private SerializableSequence serializableSequence;
        /// <summary>
        /// Filled by InjectSequenceConfigOnSequence. GetAfterTaskInstance and FindAfterTask read
        /// it, so they work only after InstantiateTasks has run.
        /// </summary>
        private Dictionary<SerializableTask, ITask> taskInstances;

        public SerializableSequenceStateConfigInjector(IConditionalSequence sequence, SerializableSequence serializableSequence, IInstantiator instantiator, TaskFactory taskFactory)
        {
            this.sequence = sequence;
            // Sets the Id at construction time, before any validation or injection.
            sequence.Id = serializableSequence.id;
            this.instantiator = instantiator;
            this.taskFactory = taskFactory;
            this.serializableSequence = serializableSequence;
        }

        public IConditionalSequence InjectSequenceConfigOnSequence()
        {
            if(!serializableSequence.IsValid())
            {
                throw new SequenceInvalidException("The sequence with name: " + serializableSequence.id + " is invalid. Check inspector");
            }

            ((ConditionalTaskSequence)sequence).SerializableSequence = serializableSequence;
            // Every task instance must exist before links are resolved, because an after-task may
            // come later in the list than the task that waits on it.
            taskInstances   = InstantiateTasks();
            
            Dictionary<int, ICondition> conditionInstances = InstantiateConditions();
            
            // taskIndex counts keys in enumeration order and is used as the key into
            // conditionInstances, which are keyed by position in serializableSequence.tasks.
            int taskIndex = 0;
            foreach (var taskInstancesKey in taskInstances.Keys)
            {
                ITask taskInstance 		    = taskInstances[taskInstancesKey];
                ICondition conditionInstance= GetConditionInstance(taskInstancesKey, taskIndex, conditionInstances);
                ITask afterTaskInstance     = GetAfterTaskInstance(taskInstancesKey);

                AddTaskToSequence(conditionInstance, afterTaskInstance, taskInstance);
                taskIndex++;
            }

            return sequence;
        }

        /// <summary>
        /// Returns null when the task has no condition. When it has one, its index must be in
        /// conditionInstances; if InstantiateConditions left it out because instantiation gave
        /// null, the lookup throws KeyNotFoundException.
        /// </summary>
        private static ICondition GetConditionInstance(SerializableTask taskInstancesKey, int taskIndex, Dictionary<int, ICondition> conditionInstances)
        {
            ICondition conditionInstance = null;
            if (taskInstancesKey.Condition.HasCondition())
            {
                conditionInstance = conditionInstances[taskIndex];
            }

            return conditionInstance;
        }

        /// <summary>
        /// Resolves AfterTaskIndex to the task at that position and returns its instance, or null
        /// when no after-task is set.
        /// </summary>
        private ITask GetAfterTaskInstance(SerializableTask taskInstancesKey)
        {
            ITask afterTaskInstance = null;
            if (taskInstancesKey.HasAfterTask())
            {
                var afterTask = FindAfterTask(taskInstancesKey.AfterTaskIndex);
                afterTaskInstance = taskInstances[afterTask];
            }

            return afterTaskInstance;
        }

        /// <summary>
        /// Chooses the AddTask overload by which of condition and after-task are present.
        /// taskInstance is added in every branch.
        /// </summary>
        private void AddTaskToSequence(ICondition conditionInstance, ITask afterTaskInstance, ITask taskInstance)
        {
            if (conditionInstance != null && afterTaskInstance != null)
            {
                sequence.AddTask(taskInstance, afterTaskInstance, conditionInstance);
            }
            else if (conditionInstance != null)
            {
                sequence.AddTask(taskInstance, conditionInstance);
            }
            else if (afterTaskInstance != null)
            {
                sequence.AddTask(taskInstance, afterTaskInstance);
            }
            else
            {
                sequence.AddTask(taskInstance);
            }
        }

        private SerializableTask FindAfterTask(int afterTaskIndex)
        {
            // Reads by position in key order. An index at or beyond the task count throws
            // ArgumentOutOfRangeException.
            return taskInstances.Keys.ToList()[afterTaskIndex];
        }

        /// <summary>
        /// Keys are positions in serializableSequence.tasks, counting tasks without conditions too.
        /// If tasks 0 and 2 have conditions, the keys are 0 and 2, with no key 1.
        /// </summary>
        private Dictionary<int, ICondition> InstantiateConditions()
        {
            Dictionary<int, ICondition> conditionInstances = new Dictionary<int, ICondition>();

            int index = 0;
            foreach (var task in this.serializableSequence.tasks)
            {
                if (task.Condition.HasCondition())
                {
                    var conditionInstance = InstantiateCondition(task.Condition);

                    if (conditionInstance != null && !conditionInstances.ContainsKey(index))
                    {
                        conditionInstances.Add(index, conditionInstance);
                    }
                }
                index++;
            }

            return conditionInstances;
        }

        /// <summary>
        /// Three cases, checked in order. A condition with parameters is built with checked
        /// arguments by the local function. A composed condition is built recursively from its
        /// children. Anything else is built by the instantiator with no arguments. HasParameters is
        /// checked first, so a composed condition that also reports parameters takes the parameter
        /// path.
        /// </summary>
        private ICondition InstantiateCondition(SerializableCondition condition)
        {
            ICondition conditionInstance;

            if (condition.HasParameters())
            {
                SerializeConditionParameters(condition);
            }
            else if (condition.IsComposed())
            {
                conditionInstance = InstantiateComposedCondition(condition);
            }
            else
            {
                conditionInstance = (ICondition)instantiator.Instantiate(condition.GetRealType());
            }

            // Assigns the outer conditionInstance, which is why the first branch above has no
            // assignment of its own.
            void SerializeConditionParameters(SerializableCondition condition2)
            {
                List<object> conditionParam = condition2.Parameters;
                var paramTypes = condition2.GetParameterTypes();
                var paramCount = paramTypes.Count;

                // A mismatch is only logged. Missing values become defaults below, and extra
                // values are ignored.
                if (conditionParam.Count != paramTypes.Count)
                {
                    UnityEngine.Debug.LogErrorFormat("Condition '{0}' has parameters count mismatch (values count is {1}, expected count is {2})", condition2.GetRealType().Name, conditionParam.Count, paramTypes.Count);
                }

                object[] verifiedParams = new object[paramCount];
                for (int i = 0; i < paramCount; i++)
                {
                    var type = paramTypes[i];
                    var value = (i < conditionParam.Count) ? conditionParam[i] : null;

                    // A null or wrongly typed value is replaced: with an empty string for string,
                    // otherwise with Activator.CreateInstance of the type, which gives 0 or false
                    // for value types. For types (int, string) and values (null), the arguments
                    // become (0, "").
                    if (value == null || value.GetType() != type)
                    {
                        if (type == typeof(string))
                        {
                            value = string.Empty;
                        }
                        else
                        {
                            value = Activator.CreateInstance(type);
                        }
                    }

                    verifiedParams[i] = value;
                }

                conditionInstance = (ICondition)instantiator.Instantiate(condition2.GetRealType(), verifiedParams);
            }

            return conditionInstance;
        }

        /// <summary>
        /// Builds every child first, then passes the children as a single constructor argument: an
        /// ICondition array for and/or types, otherwise only the first child. With no children, the
        /// non-and/or path throws ArgumentOutOfRangeException at subconditions[0].
        /// </summary>
        private ICondition InstantiateComposedCondition(SerializableCondition serialisedCondition)
        {
            ICondition conditionInstance;
            var subconditions = new List<ICondition>(serialisedCondition.SubConditions.Count);

            foreach (SerializableCondition subcondition in serialisedCondition.SubConditions)
            {
                subconditions.Add(InstantiateCondition(subcondition));
            }

            var subconditionsParams = new object[1];
            if (serialisedCondition.IsComposedAndOr())
            {
                subconditionsParams[0] = subconditions.ToArray();
            }
            else
            {
                subconditionsParams[0] = subconditions[0];
            }


            conditionInstance = (ICondition)instantiator.Instantiate(serialisedCondition.GetRealType(), subconditionsParams);
            return conditionInstance;
        }

        /// <summary>
        /// Creates one instance per configured task, in list order. Dictionary.Add throws
        /// ArgumentException if the same SerializableTask object appears twice.
        /// </summary>
        private Dictionary<SerializableTask, ITask> InstantiateTasks()
        {
            Dictionary<SerializableTask, ITask> taskInstances = new Dictionary<SerializableTask, ITask>();

            foreach (var task in this.serializableSequence.tasks)
            {
                if (task.IsTaskSequence())
                {
                    // A nested sequence gets its own injector and is built fully before this task
                    // is added. An invalid nested sequence therefore throws
                    // SequenceInvalidException up through this call.
                    ConditionalTaskSequence nestedSequence = new ConditionalTaskSequence();
                    SerializableSequenceStateConfigInjector injector = new SerializableSequenceStateConfigInjector(nestedSequence, task.IdSequence, instantiator, taskFactory);
                    injector.InjectSequenceConfigOnSequence();

                    taskInstances.Add( task, nestedSequence );
                }
                else
                {
                    InstantiateTaskOrDelegate(task, taskInstances);
                }
            }

            return taskInstances;
        }

        private void InstantiateTaskOrDelegate(SerializableTask task, Dictionary<SerializableTask, ITask> taskInstances)
        {
            if (task.IsTaskDelegate())
            {
                InstantiateDelegate(task, taskInstances);
            }
            else
            {
                InstantiateTask(task, taskInstances);
            }
        }

        /// <summary>
        /// Uses the same argument checking as conditions: a count mismatch is logged, and missing
        /// or wrongly typed values become an empty string or the type's default instance.
        /// </summary>
        private void InstantiateTask(SerializableTask task, Dictionary<SerializableTask, ITask> taskInstances)
        {
            ITask taskInstance = null;
            if (task.HasParameters())
            {
                List<object> taskParams       = task.Parameters;
                List<Type> paramTypes   = task.GetParameterTypes();
                int paramCount          = paramTypes.Count;

                if (taskParams.Count != paramTypes.Count)
                {
                    UnityEngine.Debug.LogErrorFormat("Task '{0}' has parameters count mismatch (values count is {1}, expected count is {2})", task.GetRealTaskType().Name, taskParams.Count, paramTypes.Count);
                }

                object[] verifiedParams = new object[paramCount];
                for (int i = 0; i < paramCount; i++)
                {
                    Type type = paramTypes[i];
                    object value = (i < taskParams.Count) ? taskParams[i] : null;

                    if (value == null || value.GetType() != type)
                    {
                        if (type == typeof(string))
                        {
                            value = string.Empty;
                        }
                        else
                        {
                            value = Activator.CreateInstance(type);
                        }
                    }

                    verifiedParams[i] = value;
                }

                taskInstance = (ITask)instantiator.Instantiate(task.GetRealTaskType(), verifiedParams);
            }
            else
            {
                taskInstance = (ITask)instantiator.Instantiate(task.GetRealTaskType());
            }

            taskInstances.Add(task, taskInstance);
        }

        /// <summary>
        /// Delegate tasks are not built by the instantiator. TaskFactory wraps the task's real type
        /// as a sync or async task, adding the abort type when one is configured.
        /// </summary>
        private void InstantiateDelegate(SerializableTask task, Dictionary<SerializableTask, ITask> taskInstances)
        {
            if (task.IsAsyncDelegate())
            {
                InstantiateAsyncDelegate(task, taskInstances);
            }
            else
            {
                InstantiateSyncDelegate(task, taskInstances);
            }
        }

        private void InstantiateSyncDelegate(SerializableTask task, Dictionary<SerializableTask, ITask> taskInstances)
        {
            if (task.HasTaskAbortDelegate())
            {
                ITask taskDelegateInstance = taskFactory.CreateExecuteSyncTask(task.GetRealTaskType(), task.GetRealAbortTaskType());
                taskInstances.Add( task, taskDelegateInstance );
            }
            else
            {
                ITask taskDelegateInstance = taskFactory.CreateExecuteSyncTask(task.GetRealTaskType());
                taskInstances.Add( task, taskDelegateInstance );
            }
        }

        private void InstantiateAsyncDelegate(SerializableTask task, Dictionary<SerializableTask, ITask> taskInstances)
        {
            if (task.HasTaskAbortDelegate())
            {
                ITask taskDelegateInstance = taskFactory.CreateExecuteAsyncTask(task.GetRealTaskType(), task.GetRealAbortTaskType());
                taskInstances.Add( task, taskDelegateInstance );
            }
            else
            {
                ITask taskDelegateInstance = taskFactory.CreateExecuteAsyncTask(task.GetRealTaskType());
                taskInstances.Add( task, taskDelegateInstance );
            }
        }
    }
}
