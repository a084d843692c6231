/*
 * Builds a runnable conditional sequence out of a serialized sequence description. The constructor
 * binds the target sequence and copies the serialized id onto it. InjectSequenceConfigOnSequence
 * then validates the description and creates one ITask per serialized task: nested sequences are
 * built by a recursive injector, delegate tasks come from the task factory, and all other tasks
 * come from the Zenject instantiator. It then builds condition objects keyed by task position and
 * adds every task to the sequence with its optional condition and after-task. The taskInstances
 * field must be filled before any after-task lookup, because those lookups index into its keys by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Frame.Orchestration.Serializable
{
    public class SerializableSequenceStateConfigInjector
    {
        private IConditionalSequence sequence;
        private IInstantiator instantiator;
        private TaskFactory taskFactory;
        private SerializableSequence serializableSequence;
        /// <summary>
        /// Filled by InstantiateTasks in the order of serializableSequence.tasks. The task
        /// positions used for condition lookup and by FindAfterTask are read from the order in
        /// which its keys enumerate.
        /// </summary>
        private Dictionary<SerializableTask, ITask> taskInstances;

        public SerializableSequenceStateConfigInjector(IConditionalSequence sequence, SerializableSequence serializableSequence, IInstantiator instantiator, TaskFactory taskFactory)
        {
            this.sequence = sequence;
            // The id is set at construction, before validation runs, so the sequence carries it
            // even when injection later throws.
            this.sequence.Id = serializableSequence.id;
            this.instantiator = instantiator;
            this.taskFactory = taskFactory;
            this.serializableSequence = serializableSequence;
        }

        public IConditionalSequence InjectSequenceConfigOnSequence()
        {
            // Validation comes before any instance is created, so an invalid description throws
            // SequenceInvalidException without running any constructors.
            if (!serializableSequence.IsValid())
            {
                throw new SequenceInvalidException("The sequence with name: " + serializableSequence.id + " is invalid. Check inspector");
            }

            // Tasks are created first and stored in the field because GetAfterTaskInstance reads
            // taskInstances while the loop below runs.
            taskInstances = InstantiateTasks();
            Dictionary<int, ICondition> conditionInstances = InstantiateConditions();

            // taskIndex must line up with the index InstantiateConditions used while walking
            // serializableSequence.tasks. For example, with tasks [A, B with condition, C], B is
            // paired with conditionInstances[1].
            var taskIndex = 0;
            foreach (SerializableTask taskInstancesKey in taskInstances.Keys)
            {
                var taskInstance = taskInstances[taskInstancesKey];
                var conditionInstance = GetConditionInstance(taskInstancesKey, taskIndex, conditionInstances);
                var afterTaskInstance = GetAfterTaskInstance(taskInstancesKey);
                AddTaskToSequence(conditionInstance, afterTaskInstance, taskInstance);

                taskIndex++;
            }

            return sequence;
        }

        private static ICondition GetConditionInstance(SerializableTask taskInstancesKey, int taskIndex,
            Dictionary<int, ICondition> conditionInstances)
        {
            ICondition conditionInstance = null;

            if (taskInstancesKey.Condition.HasCondition())
            {
                conditionInstance = conditionInstances[taskIndex];
            }

            return conditionInstance;
        }

        private ITask GetAfterTaskInstance(SerializableTask taskInstancesKey)
        {
            ITask afterTaskInstance = null;

            // HasAfterTask is true only for AfterTaskIndex >= 0. Both -1 (none) and -2
            // (HAD_AN_AFTER_TASK) skip this branch, and -2 has already failed IsValid.
            if (taskInstancesKey.HasAfterTask())
            {
                // The index is a position among all tasks of this sequence, so it may point at a
                // task listed later than the current one. Every instance already exists at this
                // point.
                var afterTask = FindAfterTask(taskInstancesKey.AfterTaskIndex);
                afterTaskInstance = taskInstances[afterTask];
            }

            return afterTaskInstance;
        }

        private void AddTaskToSequence(ICondition conditionInstance, ITask afterTaskInstance, ITask taskInstance)
        {
            // Picks one of four AddTask overloads depending on which extras exist. For example, a
            // condition with no after-task calls AddTask(task, condition).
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
            // Copies the keys into a new list on every call. An index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            return taskInstances.Keys.ToList()[afterTaskIndex];
        }

        private Dictionary<int, ICondition> InstantiateConditions()
        {
            // Keys are positions in serializableSequence.tasks, and only tasks with a condition
            // get an entry. For example, tasks [A, B*, C*] give keys 1 and 2.
            var conditionsInstances = new Dictionary<int, ICondition>();

            var index = 0;
            foreach (var serializableTask in serializableSequence.tasks)
            {
                if (serializableTask.Condition.HasCondition())
                {
                    var conditionInstance = InstantiateCondition(serializableTask.Condition);

                    // Null instances are not stored, so such a position has no entry.
                    if (conditionInstance != null && !conditionsInstances.ContainsKey(index))
                    {
                        conditionsInstances.Add(index, conditionInstance);        
                    }
                }

                index++;
            }
            
            return conditionsInstances;
        }

        /// <summary>
        /// Parameters are checked before composition, so a condition that reports both takes the
        /// parameter path and its sub-conditions are not built.
        /// </summary>
        private ICondition InstantiateCondition(SerializableCondition condition)
        {
			ICondition taskInstance;
			
			if(condition.HasParameters())
			{
				var parameterValues = condition.Parameters;
				var parameterTypes = condition.GetParameterTypes();
				var parameterCount = parameterTypes.Count;
				
				// A count mismatch is only logged and construction goes on with
				// parameterTypes.Count arguments: missing trailing values get defaults and extra
				// values are dropped. For example, types [int, string] with values [5] give the
				// arguments [5, ""].
				if(parameterValues.Count != parameterTypes.Count)
				{
					Debug.LogErrorFormat("Condition '{0}' has parameters count mismatch (values count is {1}, expected count is {2})", condition.GetRealType().Name, parameterValues.Count, parameterTypes.Count);
				}
				
				var parameters = new object[parameterCount];
				for(var i = 0; i < parameterCount; i++)
				{
					var paramType = parameterTypes[i];
					var paramValue = i < parameterValues.Count ? parameterValues[i] : null;
					
					// The runtime type must match exactly, so a value of a derived or other type
					// is replaced rather than converted. Strings become empty, and other types get
					// Activator.CreateInstance, which is zero or false for value types and throws
					// for a type with no parameterless constructor.
					if(paramValue == null || paramValue.GetType() != paramType)
					{
						if(paramType == typeof(string))
						{
							paramValue = string.Empty;
						}
						else
						{
							paramValue = Activator.CreateInstance(paramType);
						}
					}
					
					parameters[i] = paramValue;
				}
				
				// Zenject hands these extra arguments to the constructor and resolves any other
				// constructor dependencies from the container.
				taskInstance = (ICondition)instantiator.Instantiate(condition.GetRealType(), parameters);
			}
			else if(condition.IsComposed())
			{
                taskInstance = InstantiateComposedCondition(condition);
			}
			else
			{
				taskInstance = (ICondition)instantiator.Instantiate(condition.GetRealType());
			}

			return taskInstance;
        }

        private ICondition InstantiateComposedCondition(SerializableCondition serialisedCondition)
        {
            // Each sub-condition goes back through InstantiateCondition, so composed conditions
            // can nest inside one another.
            List<ICondition> subConditions =
                new List<ICondition>(serialisedCondition.SubConditions.Count);
            foreach (SerializableCondition subCondition in serialisedCondition.SubConditions)
            {
                subConditions.Add(InstantiateCondition(subCondition));
            }

            // The constructor gets exactly one extra argument. For and/or composition it is an
            // ICondition[] of every sub-condition; otherwise it is only the first one. An empty
            // SubConditions list makes subConditions[0] throw ArgumentOutOfRangeException.
            object[] args = new object[1];
            if (serialisedCondition.IsComposedAndOr())
            {
                args[0] = subConditions.ToArray();
            }   
            else
            {
                args[0] = subConditions[0];
            }

            return (ICondition)instantiator.Instantiate(serialisedCondition.GetRealType(), args);
        }

        private Dictionary<SerializableTask, ITask> InstantiateTasks()
        {
            var taskInstances = new Dictionary<SerializableTask, ITask>();

            foreach (var task in serializableSequence.tasks)
            {
                // A nested sequence gets a fresh ConditionalTaskSequence, which a recursive
                // injector validates and fills using the same instantiator and factory before it
                // is stored as this task's instance.
                if (task.IsTaskSequence())
                {
                    var injectorSequence = new ConditionalTaskSequence();
                    new SerializableSequenceStateConfigInjector(injectorSequence, task.IdSequence, instantiator, taskFactory).InjectSequenceConfigOnSequence();
                    taskInstances.Add(task, injectorSequence);		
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
            // Delegate tasks are wrapped by the task factory; any other task type is constructed
            // directly through the instantiator.
            if (task.IsTaskDelegate())
            {
                InstantiateDelegate(task, taskInstances);
            }
            else
            {
                InstantiateTask(task, taskInstances);	
            }
        }

        private void InstantiateTask(SerializableTask task, Dictionary<SerializableTask, ITask> taskInstances)
        {
            ITask taskInstance = null;
            // Uses the same argument filling as InstantiateCondition: the argument count follows
            // parameterTypes, and missing or mismatched values become "" or a default instance.
            if (task.HasParameters())
            {
                var parameterValues = task.Parameters;
                var parameterTypes = task.GetParameterTypes();
                var parameterCount = parameterTypes.Count;

                if (parameterValues.Count != parameterTypes.Count)
                {
                    Debug.LogErrorFormat("Task '{0}' has parameters count mismatch (values count is {1}, expected count is {2})", task.GetRealTaskType().Name, parameterValues.Count, parameterTypes.Count);
                }

                var parameters = new object[parameterCount];
                for (var i = 0; i < parameterCount; i++)
                {
                    var paramType = parameterTypes[i];
                    var paramValue = i < parameterValues.Count ? parameterValues[i] : null;

                    if (paramValue == null || paramValue.GetType() != paramType)
                    {
                        if (paramType == typeof(string))
                        {
                            paramValue = string.Empty;
                        }
                        else
                        {
                            paramValue = Activator.CreateInstance(paramType);
                        }
                    }

                    parameters[i] = paramValue;
                }

                taskInstance = (ITask) instantiator.Instantiate(task.GetRealTaskType(), parameters);
            }
            else
            {
                taskInstance = (ITask)instantiator.Instantiate(task.GetRealTaskType());
            }

            // Dictionary.Add throws if this SerializableTask is already a key.
            taskInstances.Add(task, taskInstance);
        }

        private void InstantiateDelegate(SerializableTask task, Dictionary<SerializableTask, ITask> taskInstances)
        {
            // A delegate counts as async when its Invoke method takes at least one parameter, as
            // decided by SerializableTaskCache.IsAsyncDelegate.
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
            ITask taskInstance;

            // The abort delegate type is resolved by AbortTaskId within the same group as the main
            // task.
            if (task.HasTaskAbortDelegate())
            {
                taskInstance = taskFactory.CreateExecuteSyncTask(task.GetRealTaskType(), task.GetRealAbortTaskType());
                taskInstances.Add(task, taskInstance);			
            }
            else
            {
                taskInstance = taskFactory.CreateExecuteSyncTask(task.GetRealTaskType());
                taskInstances.Add(task, taskInstance);	
            }
        }
		
        private void InstantiateAsyncDelegate(SerializableTask task, Dictionary<SerializableTask, ITask> taskInstances)
        {
            ITask taskInstance;

            if (task.HasTaskAbortDelegate())
            {
                taskInstance = taskFactory.CreateExecuteAsyncTask(task.GetRealTaskType(), task.GetRealAbortTaskType());
                taskInstances.Add(task, taskInstance);			
            }
            else
            {
                taskInstance = taskFactory.CreateExecuteAsyncTask(task.GetRealTaskType());
                taskInstances.Add(task, taskInstance);	
            }
        }
    }
}
