using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Orchestration.Serializable
{
    /// <summary>
    /// A Serializable Sequence, ready to be executed into a ConditionalTaskSequence.
    /// </summary>
    [CreateAssetMenu(fileName = "NewSequence", menuName = "Frame/Task sequence", order = 1)]
    public class SerializableSequence : ScriptableObject
    {
        public string id;
        
        public List<SerializableTask> tasks = new List<SerializableTask>();
        
        /// <summary>
        /// Requires an id and every task to be valid; an empty task list is valid.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            foreach (var task in tasks)
            {
                if (!task.IsValid())
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Returns the parent of the task.
        /// </summary>
        /// <returns>Parent task</returns>
        public SerializableTask GetAfterTaskOf(SerializableTask task)
        {
            if (!task.HasAfterTask())
            {
                return null;
            }
            
            // Only the upper bound is checked; a negative index still reaches the indexer.
            if (task.AfterTaskIndex >= tasks.Count)
            {
                return null;
            }
            
            return tasks[task.AfterTaskIndex];
        }

        /// <summary>
        /// Checks whether the selected task is a valid parent
        /// </summary>
        /// <returns>True if valid parent</returns>
        public bool IsAfterTaskValid(SerializableTask task)
        {
            if (!task.HasAfterTask() && !task.HadAnAfterTask())
            {
                return true;
            }
            
            // A task that already had an after-task is rejected to avoid cycles.
            if (task.HadAnAfterTask())
            {
                return false; // this will create a circular reference if allowed or it will loop forever
            }
            
            SerializableTask afterTask = GetAfterTaskOf(task);
            if (afterTask == null)
            {
                return false;
            }
            
            // A task sequence is accepted as an after-task without a cache lookup.
            if (afterTask.IsTaskSequence()) 
            {
                return true;
            }
            
            return SerializableTaskCache.ContainsTask(afterTask.Id, afterTask.Group);
        }

        /// <summary>
        /// Gets the child parent id. Since it is possible to change the name of a Task this method
        /// is used to check if the task ids still match.
        /// </summary>
        /// <returns>Parent id</returns>
        public string GetAfterTaskId(SerializableTask task)
        {
            SerializableTask parent = GetAfterTaskOf(task);
            if (parent == null)
            {
                return "";
            }
            
            return parent.GetLabelId();
        }
    }
}
