/*
 * Editor-created asset holding a sequence id and its ordered tasks. Each task may point to another
 * task in the same list through AfterTaskIndex, and the helpers here resolve and validate that
 * link.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.GameStates.SerializableConfig
{
    [CreateAssetMenu(fileName = "NewSequence", menuName = "Slot Production Kit/Task sequence", order = 1)]
    public class SerializableSequence : ScriptableObject
    {
        public string id;

        public List<SerializableTask> tasks = new List<SerializableTask>();

        /// <summary>
        /// An empty id or any invalid task makes the whole sequence invalid, while an empty task
        /// list is valid.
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

        public SerializableTask GetAfterTaskOf(SerializableTask task)
        {
            if (!task.HasAfterTask())
            {
                return null;
            }

            // An out-of-range index resolves to null; for example, index 3 in a list of 3 tasks.
            if (task.AfterTaskIndex >= tasks.Count)
            {
                return null;
            }

            return tasks[task.AfterTaskIndex];
        }

        public bool IsAfterTaskValid(SerializableTask task)
        {
            // A task with no link and no -2 marker is valid, and the -2 marker is invalid. A real
            // link is valid when it resolves to a sub-sequence or to a registered task id.
            if (!task.HasAfterTask() && !task.HadAnAfterTask())
            {
                return true;
            }

            if (task.HadAnAfterTask())
            {
                return false;
            }

            var previousTask = GetAfterTaskOf(task);

            if (previousTask == null)
            {
                return false;
            }

            if (previousTask.IsTaskSequence())
            {
                return true;
            }
            else
            {
                return SerializableTaskCache.ContainsTask(previousTask.Id);
            }
        }

        public string GetAfterTaskId(SerializableTask task)
        {
            var previousTask = GetAfterTaskOf(task);

            if (previousTask == null)
            {
                return "";
            }
            else
            {
                return previousTask.GetLabelId();
            }
        }
    }
}
